using Priteza.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.IO;
using Priteza.Framework.UI;

using Priteza.Datamodel.Viewpoints;

using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Priteza.Framework.Document;
using Priteza.Framework.Panorama;
using Priteza.Framework.Panorama.Rendering;
using Priteza.Framework.Rendering;
using System.Drawing;
using Priteza.Framework.Util.ViewPoint;
using Priteza.Datamodel.Details.Common;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Xml.Linq;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.AddOn;
using DralaVan;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.Priteza.Datamodel.Document.Variations;
using WPFControls.PanoramaViewer;

namespace Priteza.MiroTo.OnlineServices
{
    /// <summary>
    /// Dialog that renders 360° panoramas either from viewpoints (first tab) or from room
    /// variations (second tab), each optionally paired with a second lighting mode.
    /// </summary>
    public class PanoramaRenderingForm : PritezaDialog
    {
        #region Constants
        private const int THUMBNAIL_SZ = 256;
        private const uint MENTALRAY_ADD_IN_ID = 10000025;
        private const uint VR_ADD_IN_ID = 10000012;
        #endregion Constants
        #region Attributes

        /// <summary>
        /// Index of the last selected viewpoint; -1 until a selection has been made, so the first
        /// selection does not show the click label.
        /// </summary>
        private int m_viewpointIndex = -1;
        /// <summary>
        /// Set by the Close button and read by the progress callback, which then stops the running
        /// 3D render.
        /// </summary>
        private bool m_cancelled = false;
        private RoomSnapshotWithLights m_defaultVariation;
        private RoomSnapshotWithLights m_currentVariation;
        private List<RoomSnapshotWithLights> m_roomSnapshots;
        private string m_defaultOutputDirectory;
        private Document m_currentDocument;
        private LightingMode m_dayLightingMode;
        private LightingMode m_nightLightingMode;

        private PanoramaRenderer m_renderer;
        private SnapshotInfo m_defaultSnapshotInfo;
        private Dictionary<String, Size[]> m_orientedBasedPhotoTuningResolutions;
        private Dictionary<String, Size[]> m_angularBasedPhotoTuningResolutions;

        /// <summary>
        /// Copies of the enabled viewpoints, matched by unique viewpoint name, so that their check
        /// state survives when the list is rebuilt on the next opening.
        /// </summary>
        private List<Viewpoint> m_shallowViewpoints;
        private bool m_avoidTimeConsumingAction;
        private bool m_enableCheckedChangedEvent;
        private bool m_enableCheckedChangeEventForViewpoints;
        /// <summary>
        /// While true, OnVariationItemCheck accepts the new check state; all other check changes on
        /// the variations list are reverted.
        /// </summary>
        private bool m_manualCheckItemClickEvent;
        #endregion Attributes

        #region Basic

        /// <summary>
        /// Initializes a new instance of the PanoramaRenderingForm class.
        /// </summary>
        public PanoramaRenderingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the photo tuning resolution dictionaries
        /// </summary>
        private void InitPhotoTuningResolutionsDictionaries()
        {
            // Each quality key maps to two sizes: index 0 is the mono resolution and index 1 the
            // stereoscopic one at twice the width (for example 6144 * 1024 becomes 12288 * 1024).
            // The key order must match the quality combo order, because PhotoTuningValues gives
            // both combos the same index.
            m_orientedBasedPhotoTuningResolutions = new Dictionary<String, Size[]>()
            {
                 { FrameworkStrings.PHOTOTUNING_FAST, new Size[2] { new Size( 4608, 768 ) , new Size( 9216, 768 ) }  },
                 { ControlsStrings.PHOTOTUNING_GOOD, new Size[2] { new Size( 6144, 1024 ), new Size( 12288, 1024 ) }  },
                 { ControlsStrings.PHOTOTUNING_PERFECT, new Size[2] { new Size( 9216, 1536 ), new Size( 18432, 1536 ) }  },
                 { ControlsStrings.PHOTOTUNING_PHOTOREALISTIC, new Size[2] { new Size( 12288, 2048 ), new Size( 24576, 2048 ) }  }

            };

            // These larger sizes are only offered in developers mode. Their keys are the
            // photorealistic key with "+" or "++" added, so they never collide with the keys
            // above.
            m_angularBasedPhotoTuningResolutions = new Dictionary<String, Size[]>()
            {
                 { ControlsStrings.PHOTOTUNING_PHOTOREALISTIC + "+", new Size[2] { new Size( 18432, 3072 ) , new Size( 36864, 3072 ) }  },
                 { ControlsStrings.PHOTOTUNING_PHOTOREALISTIC + "++", new Size[2] { new Size( 24576, 4096 ) , new Size( 49152, 4096 ) }  }
            };
        }
        /// <summary>
        /// Raises the Load event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            AdjustGroupBoxTabSizes();

            // Without a registered and allowed add-on, the form falls back to 3D and stores that
            // renderer, so the next InitializeOptions does not pick a mode that cannot be used.
            if (!AddOnsManager.IsAddonRegistered(MENTALRAY_ADD_IN_ID) || !AddOnsManager.IsAllowed(MENTALRAY_ADD_IN_ID))
            {
                //If the registered user has not mentalRay license, disable mentalRay options.
                ModuleProperties.Instance.LastUsingRenderer = (int)Framework.Rendering.RendererType.GPURTX;
                m_radioButton3DPano.Checked = true;
                m_radioButtonPhotoTuning.Enabled = false;
                m_radioButtonTurboTuning.Enabled = false;

            }
            else
            {
                m_radioButtonPhotoTuning.Enabled = true;
                m_radioButtonTurboTuning.Enabled = false;
            }

            // we need to disable the photo tuning options on Windows XP or in a 32-bit process

            LockRenderTechnologyOptionsByPlatform();

        }

        private bool Is32Bit()
        {
            // A pointer size of 4 bytes means the process runs as 32-bit, whatever the OS is.
            if (IntPtr.Size == 4)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Raises the VisibleChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // On hide, the temporary default snapshot is removed and the settings are stored. The
            // whole state is rebuilt each time the form becomes visible.
            if (!Visible)
            {
                ResetVariationsParameters();
                return;
            }

            // Errors during setup are reported, not thrown, so that a failure does not stop the
            // dialog from showing.
            try
            {
                DayNightActivatedChanged();
            }
            catch (Exception ex)
            {
                ErrorManager.Report("PanoramaRenderingForm", ex);
            }
        }


        protected void ResetVariationsParameters()
        {
            if (Framework.Get.CurRoom == null)
            {
                return;
            }

            //Restore previous variation data

            if (m_defaultSnapshotInfo != null && m_defaultSnapshotInfo.IsDefault)
            {
                Framework.Get.Document.VariationsManager.DeleteVariation(m_defaultVariation.RoomSnapshot);
            }
            // Clear the thumbnail's data
            m_defaultSnapshotInfo = null;

            m_cubicPanoramaViewer.AutoRotateUntilUserInput(false);

            SaveSettings();
            // Remembers the folder of the current output path, so the next opening suggests the
            // same place.
            m_defaultOutputDirectory = Directory.GetParent(GetFullPath()).FullName;
        }
        #endregion //Basic

        #region Init Form

        protected override void InitForm()
        {
            base.InitForm();

            // Keeps the dialog from being taller than its owner by moving it to the top edge.
            if (Owner != null && Owner.Height < Height)
            {
                Height = Owner.Height;
                Location = new System.Drawing.Point(Location.X, 0);
            }
            InitPhotoTuningResolutionsDictionaries();
            // fill combobox with quality constants
            m_comboBoxQuality.Items.Add(ControlsStrings.LOW);
            m_comboBoxQuality.Items.Add(ControlsStrings.MEDIUM);
            m_comboBoxQuality.Items.Add(ControlsStrings.HIGH);

            m_labelClick.Text = ControlsStrings.CLICKONLABEL;

            m_menuItemCheckAll.Text = ControlsStrings.SELECTALL;
            m_menuItemUncheckAll.Text = ControlsStrings.SELECTNONE;

            UpdateColors();

            // These subscriptions are made once here and are not removed in the code shown.
            Framework.Get.SkinManager.SkinThemeChanged += UpdateColors;
            Framework.Get.DocumentManager.OnCloseMainDocument += CleanRoomSnapshots;
        }

        private void AdjustGroupBoxTabSizes()
        {
            m_checkBoxDayNightVariations.Size = DpiCompensateHelper.CompensateDpi(new Size(390, 17));
            m_tabControlPanoramaMode.SizeMode = TabSizeMode.Fixed;

            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                // The tabs use a fixed size, so both tab titles share the width of the longer one.
                // The two extra characters add some padding.
                string Longest = string.Empty;
                if (m_tabPageViewpoints.Text.Length >= m_tabPage2.Text.Length)
                {
                    Longest = m_tabPageViewpoints.Text;
                }
                else
                {
                    Longest = m_tabPage2.Text;
                }

                Longest += "11";
                SizeF textSize = graphics.MeasureString(Longest, SystemFonts.DefaultFont);
                m_tabControlPanoramaMode.ItemSize = DpiCompensateHelper.CompensateDpi(new Size((int)textSize.Width, 32));
            }
        }

        /// <summary>
        /// Function to set up the panorama information, ie. VariationList
        /// </summary>
        private void InitializePanoCreationInfo()
        {
            m_enableCheckedChangedEvent = false;
            CleanVariations();

            String currentTitle = Framework.Get.Document.CurrentProjectVariationInfo.Name;
            if (String.IsNullOrEmpty(currentTitle))
            {
                currentTitle = ControlsStrings.VARIATION;
            }

            int cnt = 0;
            // Only the entries in the day lighting mode are listed at first. Night entries are
            // added only when the day/night option is turned on.
            foreach (RoomSnapshotWithLights roomSnapshot in m_roomSnapshots.Where(roomSnapshot => roomSnapshot.LightMode.Type == m_dayLightingMode.Type))
            {
                m_checkedListBoxVariations.Items.Add(roomSnapshot);
                if (roomSnapshot.RoomSnapshot.Name == currentTitle)
                {
                    // The flag must wrap SetItemChecked, because OnVariationItemCheck reverts
                    // every check change made while it is false.
                    m_manualCheckItemClickEvent = true;
                    m_checkedListBoxVariations.SetItemChecked(cnt, true);
                    m_manualCheckItemClickEvent = false;
                    // ensure that the current roomsnapshot is initially selected
                    m_checkedListBoxVariations.SelectedIndex = cnt;
                }
                cnt++;
            }

            m_enableCheckedChangedEvent = true;
        }

        /// <summary>
        /// Show all the viewpoints enabled at the *this.m_clickedListBoxViewpoints CheckListBox.
        /// </summary>
        private void PreparingViewpoints()
        {
            if (m_shallowViewpoints == null)
                m_shallowViewpoints = new List<Viewpoint>();

            m_enableCheckedChangedEvent = false;
            m_checkedListBoxViewpoints.Items.Clear();
            Viewpoint BackupVp = ViewpointsUtil.GetCurrentViewpoint();
            // The current camera view is always the first entry and is always checked.
            m_checkedListBoxViewpoints.Items.Add(BackupVp);
            m_checkedListBoxViewpoints.SelectedIndex = 0; // ensure selection

            // The flag opens OnViewpointItemCheck for this programmatic change only, and is closed
            // again right after.
            m_enableCheckedChangeEventForViewpoints = true;
            m_checkedListBoxViewpoints.SetItemChecked(0, true); //current viewpoint must be checked
            m_enableCheckedChangeEventForViewpoints = false;

            foreach (Viewpoint vp in Framework.Get.Document.Viewpoints)
            {
                if (vp is EmptyViewpoint)
                    continue;

                if (ViewpointsUtil.IsViewpointEnabled(vp))
                {
                    Viewpoint shallowViewpoint = m_shallowViewpoints.FirstOrDefault(svp => svp.GetUniqueViewpointName() == vp.GetUniqueViewpointName());
                    Viewpoint activeViewpoint;

                    // The first time a viewpoint is seen, it starts unchecked and a copy is
                    // stored. Later openings reuse the copy so that its check state carries over.
                    if (shallowViewpoint == null)
                    {
                        vp.IsChecked = false;
                        m_shallowViewpoints.Add(vp.Shallowcopy());
                        activeViewpoint = vp;
                    }
                    else
                    {
                        activeViewpoint = shallowViewpoint;
                    }
                                     
                    m_checkedListBoxViewpoints.Items.Add(activeViewpoint);
                    m_enableCheckedChangeEventForViewpoints = true; //so that showall/deselect all has to use it

                    // Restores the check state kept on the stored copy; the new item was appended,
                    // so it is the last index.
                    m_checkedListBoxViewpoints.SetItemChecked(m_checkedListBoxViewpoints.Items.Count - 1, activeViewpoint.IsChecked);
                    m_enableCheckedChangeEventForViewpoints = false;

                }
            }

            m_avoidTimeConsumingAction = true;
            m_enableCheckedChangedEvent = true;
        }

        #endregion // Init Methods

        #region Control Events

        private void UpdateColors(object sender, EventArgs e)
        {
            UpdateColors();
        }

        /// <summary>
        /// Update the color of any special control.
        /// </summary>
        private void UpdateColors()
        {
            m_buttonRender.Icon = Framework.Get.SkinManager.GetIconById("Main\\Render_b.ico", 32);
            m_buttonRender.IconMouseOver = Framework.Get.SkinManager.GetIconById("Main\\Render.ico", 32);
            m_buttonEnqueue.Icon = Framework.Get.SkinManager.GetOkIcon();
            m_buttonRenderingQueue.Icon = Framework.Get.SkinManager.GetIconById("Main\\ShowQueue.ico", 32);
            m_buttonCancel.Icon = Framework.Get.SkinManager.GetCancelIcon();
            m_textBoxOutputPanoramaFilename.Font = Framework.Get.SkinManager.GetDefaultFont(10, FontStyle.Regular);
            m_progressBar.ProgressBarColor = ColorSchema.ActiveControlColor;
        }
        /// <summary>
        /// Clear RoomSnapshot.
        /// </summary>
        private void CleanRoomSnapshots()
        {
            this.m_currentDocument = null;
            this.m_defaultVariation = null;
            this.m_currentVariation = null;
            this.m_roomSnapshots?.Clear();
            m_checkedListBoxVariations.Items.Clear();
        }

        /// <summary>
        /// Get the current document (if it is different to the one actually stored).
        /// </summary>
        private void GetCurrentDocument()
        {
            this.m_currentDocument = Framework.Get.Document;
            this.m_defaultOutputDirectory = Path.Combine(Framework.Get.DocumentManager.CurrentProjectFolder, "Panoramas");
        }


        /// <summary>
        /// This function returns the size of the Photo Tuning Render 
        /// </summary>
        private Size GetSelectedPhotoTuningRendererResolution()
        {

            // Finds the size whose text matches the selected resolution. A default(Size) of 0 x 0
            // means no match was found, and the angular table is tried next. If neither matches, 0
            // x 0 is returned.
            Size size = m_orientedBasedPhotoTuningResolutions.SelectMany(a => a.Value).Where(x => m_comboBoxResolution.SelectedItem.ToString() == GetPhotoTuningResolutionText(x)).FirstOrDefault();

            if (size.Width == 0 && size.Height == 0)
            {
                size = m_angularBasedPhotoTuningResolutions.SelectMany(a => a.Value).Where(x => m_comboBoxResolution.SelectedItem.ToString() == GetPhotoTuningResolutionText(x)).FirstOrDefault();
            }

            return size;
        }

        /// <summary>
        /// Render the checked viewpoints with the selected settings.
        /// </summary>
        /// <param name="roomSnapshots">List of variations to be rendered. </param>
        /// <param name="button">Button pressed. Whether exit the dialog or not after the rendering.</param>
        private void OnRenderPanorama(Button button, String imagePath, Boolean configureForVR, String newViewName, bool stereoscopicMode, List<RoomSnapshotWithLights> roomSnapshots)
        {
            if (m_checkedListBoxViewpoints.Items.Count == 0)
                return;

            string panoFilename = GetFullPath();
            string panoramaFolder = Directory.GetParent(panoFilename).FullName;
            // Only the checked viewpoints are rendered. The current view, entry 0, is checked when
            // the list is built.
            List<Viewpoint> listOfVp = m_checkedListBoxViewpoints.CheckedItems.Cast<Viewpoint>().ToList();

            using (new WaitCursor())
            {
                // The 3D mode renders right away and writes the krpano XML beside the output file;
                // photo tuning goes through the active renderer instead.
                if (m_radioButton3DPano.Checked)
                {
                    string name = GetOutputNameWithoutExtension();
                    RenderQuality renderQuality = GetSelectedPhotoTuningRenderQuality();

                    OnGeneratePanorama_ProgressHandler(imagePath, configureForVR, panoFilename, listOfVp);
                    m_renderer.GenerateKrpanoXML(panoramaFolder, name, listOfVp, configureForVR, renderQuality);
                    Framework.Get.OperationManager.Execute("void MiroTo::ShowCurrentProjectMedia(string, Form)", panoFilename, Framework.Get.EditionManager.CurrentEdtion?.MainForm);

                    return;
                }

                // The photo tuning path depends on the global active renderer setting, not on the
                // radio buttons.
                if (Framework.Get.PritezaSettings.ActivePhotoTuningRenderer == PhotoTuningRendererTypes.GPU)
                {
                    OnRenderPanoramaGPU(configureForVR, panoFilename, stereoscopicMode, button, listOfVp);
                }
                else if (Framework.Get.PritezaSettings.ActivePhotoTuningRenderer == PhotoTuningRendererTypes.MENTALRAY)
                {
                    OnRenderPanorama(roomSnapshots, configureForVR, panoFilename, button);
                }
            }
        }

        /// <summary>
        /// Render the checked variations with the selected settings.
        /// </summary>
        /// <param name="roomSnapshots">List of variations to be rendered. </param>
        /// <param name="button">Button pressed. Whether exit the dialog or not after the rendering.</param>
        private void OnRenderPanoramaGPU(Button button, String imagePath, Boolean configureForVR, String newViewName, bool stereoscopicMode, List<RoomSnapshotWithLights> roomSnapshots)
        {
            using (new WaitCursor())
            {
                if (m_radioButton3DPano.Checked)
                {
                    OnGenerateThumbnailPanorama_ProgressHandler(imagePath, configureForVR, newViewName, roomSnapshots);
                }
                else if (Framework.Get.PritezaSettings.ActivePhotoTuningRenderer == PhotoTuningRendererTypes.GPU)
                {
                    // The variations are turned into renderer parameters before they are added to
                    // the GPU queue.
                    List<RoomSnapshotParameters> roomSnapshotsParameters = m_renderer.GetVariationsForRendering(roomSnapshots);

                    OnRenderPanoramaGPU(configureForVR, newViewName, stereoscopicMode, button, roomSnapshotsParameters);
                }
                else if (Framework.Get.PritezaSettings.ActivePhotoTuningRenderer == PhotoTuningRendererTypes.MENTALRAY)
                {
                    OnRenderPanorama(roomSnapshots, configureForVR, newViewName, button);
                }
            }
        }
        private void OnRenderPanoramaGPU(bool activateConfigForVR, string panoramaFolder, bool onlyRenderLastActivate, Button button, List<Viewpoint> vpoints)
        {
           
            bool addedToRenderingQueue = false;
            string optionalSerializationName = null;

            IPanoramaRenderer iPanorama = GetIPanoramaRenderer();

            if (iPanorama != null)
            {
                Size sizeFromPanoramaFormatComboBox = GetSelectedPhotoTuningRendererResolution();

                // Returns false when the queue does not accept the task; the user is then told
                // that a render is in progress. The out name is the folder used for the krpano
                // files.
                addedToRenderingQueue = iPanorama.AddViewpointsAsPanoramaTaskToRenderingQueue(vpoints, activateConfigForVR, onlyRenderLastActivate, GetSelectedPhotoTuningRenderQuality(), sizeFromPanoramaFormatComboBox, panoramaFolder, m_comboBoxRenderMode.SelectedItem.ToString(), out optionalSerializationName);
                
                if (addedToRenderingQueue)
                {
                    string outputName = iPanorama?.GetLastOutputName();
                    RenderQuality renderQuality = GetSelectedPhotoTuningRenderQuality();
                    GenerateKrpanoFilesIfNeeded(optionalSerializationName, outputName, activateConfigForVR, vpoints, renderQuality);
                    m_textBoxOutputPanoramaFilename.Text = outputName;

                    // Only the render button starts the queue and hides the dialog; the enqueue
                    // button just adds the task.
                    if (button == m_buttonRender)
                    {
                        iPanorama?.StartFirstSelectedTaskInRenderingQueue();
                        Hide();
                    }
                }
                else
                {
                    PritezaMessageBox.Show(Framework.FrameworkStrings.RENDERING_IS_IN_PROGRESS + ". " + Framework.FrameworkStrings.PLEASE_WAIT, PritezaMessageBoxTypes.Attention);
                }
            }
        }
      
        private void OnRenderPanoramaGPU(bool activateConfigForVR, string panoramaFolder, bool onlyRenderLastActivate, Button button, List<RoomSnapshotParameters> roomSnapshots)
        {
           
            bool addedToRenderingQueue = false;

            IPanoramaRenderer iPanorama = GetIPanoramaRenderer();

            if (iPanorama != null)
            {
                Size sizeFromPanoramaFormatComboBox = GetSelectedPhotoTuningRendererResolution();

                addedToRenderingQueue = iPanorama.AddProjectVariationsAsPanoramaTaskToRenderingQueue(roomSnapshots, activateConfigForVR, onlyRenderLastActivate, GetSelectedPhotoTuningRenderQuality(), sizeFromPanoramaFormatComboBox, panoramaFolder, m_comboBoxRenderMode.SelectedItem.ToString());
              
                if (addedToRenderingQueue)
                {
                    m_textBoxOutputPanoramaFilename.Text = iPanorama?.GetLastOutputName();

                    if (button == m_buttonRender)
                    {
                        iPanorama?.StartFirstSelectedTaskInRenderingQueue();
                        Hide();
                    }
                }
                else
                {
                    PritezaMessageBox.Show(Framework.FrameworkStrings.RENDERING_IS_IN_PROGRESS + ". " + Framework.FrameworkStrings.PLEASE_WAIT, PritezaMessageBoxTypes.Attention);
                }
            }
        }

        /// <summary>
        /// Creates the output folder if needed and writes the krpano files of the panorama.
        /// </summary>
        private void GenerateKrpanoFilesIfNeeded(string panoramaFolder, string outputName, bool activateConfigForVR, List<Viewpoint> vpoints, RenderQuality renderQuality)
        {
            // The krpano files are written into the serialization folder given back by the queue,
            // so it is created first if it does not exist.
            if (!Directory.Exists(panoramaFolder))
            {
                Directory.CreateDirectory(panoramaFolder);
            }

            m_renderer.GenerateKrpanoXML(panoramaFolder, Path.GetFileNameWithoutExtension(outputName), vpoints, activateConfigForVR, renderQuality);
        }

        /// <summary>
        /// Returns the panorama renderer of the GPU rendering plugin, if it is available.
        /// </summary>
        private IPanoramaRenderer GetIPanoramaRenderer()
        {
            using (new WaitCursor())
            {
                // The GPU renderer is reached through a named operation. Null is returned when
                // that operation is not registered or gives back another type.
                string operation = "object VraySceneRenderer::GetIPanoramaRenderer(void)";
                if (Framework.Get.OperationManager.Exist(operation))
                {
                    IPanoramaRenderer iPanorama = Framework.Get.OperationManager.Execute(operation, null) as IPanoramaRenderer;
                    if (iPanorama != null)
                    {
                        return iPanorama;
                    }
                }
            }

            return null;
        }
           
        private void OnRenderPanorama(List<RoomSnapshotWithLights> roomSnapshots, bool configureForVR, string newViewName, Button button)
        {
            // The camera pan, tilt and field of view of the cube preview are passed on, so the
            // render starts at the angle shown in the preview.
            m_renderer.Render(roomSnapshots, newViewName, GetSelectedPhotoTuningRenderQuality(), GetMentalRayQuality(), m_cubicPanoramaViewer.CameraPan, m_cubicPanoramaViewer.CameraTilt, m_cubicPanoramaViewer.CameraFov, true, configureForVR);

            // Rendering may have switched the active snapshot, so the default one is activated
            // again.
            UpdateDefaultSnapshot();

            if (button == m_buttonRender)
            {
                Hide();
                Framework.Get.OperationManager.Execute("void MentalRayExporter::ShowRenderQueue()");
            }
            else
            {
                // When only enqueuing, the next free file name is suggested so the next job does
                // not overwrite this one.
                m_textBoxOutputPanoramaFilename.Text = GetRelativePath(FileNameGenerator.GenerateNextFileName(m_defaultOutputDirectory + "\\" + GetImageFileName() + "-##" + PanoramaFile.EXTENSION, '#'));
            }
        }
   
        private string GetImageFileName()
        {
            string imageFileName = "Panorama";
            if (Framework.Get.Document != null && Framework.Get.Document.FileName != "")
            {
                imageFileName = Framework.Get.Document.FileName;
                // The variation name is added only when there is more than one snapshot. Spaces
                // become underscores, so "My Room" with variation "A" gives "My_Room-A".
                if (Framework.Get.Document.VariationsManager.RoomSnapshots.Count > 1)
                {
                    imageFileName += "-" + Framework.Get.Document.CurrentProjectVariationInfo.Name;
                }
                imageFileName = imageFileName.Replace(' ', '_');
            }
            return imageFileName;
        }

        #region MainButtonsEvents

        /// <summary>
        /// Operations to do when a rendering button is pressed.
        /// </summary>
        private void OnRenderPanoramaPressed(object sender, EventArgs e)
        {
            // Ensures the extension is there, so that GetFullPath and
            // GetOutputNameWithoutExtension work on a complete file name.
            if (!m_textBoxOutputPanoramaFilename.Text.EndsWith(PanoramaFile.EXTENSION))
            {
                m_textBoxOutputPanoramaFilename.Text += PanoramaFile.EXTENSION;
            }

            string newViewName = GetFullPath();
            List<RoomSnapshotWithLights> roomSnapshots = m_checkedListBoxVariations.CheckedItems.Cast<RoomSnapshotWithLights>().ToList();
            string imagepath = string.Empty;
            bool activateConfigForVR = m_checkBoxEnableVR.Checked;
            bool stereoscopicMode = m_checkBoxStereoScopicModeOn.Checked;
            Button button = sender as Button;

            // The selected tab decides the source: checked viewpoints on the first tab, checked
            // variations on the second.
            if (m_tabControlPanoramaMode.SelectedTab == m_tabPageViewpoints)
            {
                OnRenderPanorama(button, imagepath, activateConfigForVR, newViewName, stereoscopicMode, roomSnapshots);
            }
            else if (m_tabControlPanoramaMode.SelectedTab == m_tabPage2)
            {
                OnRenderPanoramaGPU(button, imagepath, activateConfigForVR, newViewName, stereoscopicMode, roomSnapshots);
            }
        }

        /// <summary>
        /// Show the rendering queue of the GPU renderer.
        /// </summary>
        private void OnViewRenderingSettings(object sender, EventArgs e)
        {
            if (Framework.Get.PritezaSettings.ActivePhotoTuningRenderer == PhotoTuningRendererTypes.GPU)
            {
                Framework.Get.OperationManager.Execute("void VraySceneRenderer::ShowVRayRenderingQueueForm(void)");

            }
        }

        /// <summary>
        /// Marks the running process as cancelled.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            // This only raises the flag. The running render sees it through
            // OnPanoRenderingFormClosing.
            m_cancelled = true;
        }
        #endregion //MainButtonsEvents

        /// <summary>
        /// Activate resolution or quality field depending on the Photo Tuning/Turbo Tuning selected.
        /// </summary>
        private void OnRenderModeChanged(object sender, EventArgs e)
        {
            
            m_buttonTune.Enabled = AvailablePhotoTuningRenderVisibility(Framework.Get.PritezaSettings.ActivePhotoTuningRenderer,m_radioButton3DPano.Checked);
            // Enqueue and the queue button only apply to photo tuning, and only when at least one
            // variation is checked.
            m_buttonEnqueue.Enabled = (!m_radioButton3DPano.Checked) && (m_checkedListBoxVariations.CheckedItems.Count > 0);
            m_buttonRenderingQueue.Enabled = (!m_radioButton3DPano.Checked) && (m_checkedListBoxVariations.CheckedItems.Count > 0);

            m_checkBoxStereoScopicModeOn.Enabled = !m_radioButton3DPano.Checked;

            PhotoTuningValues();
        }



        private string GetPhotoTuningResolutionText( Size size)
        {
            // This text is also the key used to find a size again, for example "6144 * 1024".
            // Changing the format here means changing the lookup in
            // GetSelectedPhotoTuningRendererResolution too.
            return string.Format("{0} * {1}", size.Width, size.Height);
        }

        private string GetOutputNameWithoutExtension()
        {
            string result = m_textBoxOutputPanoramaFilename.Text;

            // Cuts from the last place the extension appears, so "pano.ext" gives "pano". A name
            // without the extension is returned as it is.
            int filenameLastCharIndex = m_textBoxOutputPanoramaFilename.Text.LastIndexOf(PanoramaFile.EXTENSION);

            if (filenameLastCharIndex != -1)
            {
                result = m_textBoxOutputPanoramaFilename.Text.Remove(filenameLastCharIndex);
            }

            return result;
        }
  
        private void PhotoTuningValues()
        {

            m_labelResolutionAndQuality.Visible = !m_radioButtonPhotoTuning.Checked;
            m_labelResolution.Visible = m_radioButtonPhotoTuning.Checked;
            m_labelQuality.Visible = m_radioButtonPhotoTuning.Checked;
            m_comboBoxRenderMode.Visible = m_radioButtonPhotoTuning.Checked && Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            m_comboBoxResolution.Visible = m_radioButtonPhotoTuning.Checked;

            // The resolution list is rebuilt whenever the mode or the stereoscopic option changes,
            // because stereoscopic output uses the doubled widths.
            m_comboBoxResolution.Items.Clear();

            m_comboBoxResolution.Items.AddRange(m_checkBoxStereoScopicModeOn.Checked ? m_orientedBasedPhotoTuningResolutions.Select(x => GetPhotoTuningResolutionText(x.Value[1])).ToArray() : m_orientedBasedPhotoTuningResolutions.Select(x => GetPhotoTuningResolutionText(x.Value[0])).ToArray());
            if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                m_comboBoxResolution.Items.AddRange(m_checkBoxStereoScopicModeOn.Checked ? m_angularBasedPhotoTuningResolutions.Select(x => GetPhotoTuningResolutionText(x.Value[1])).ToArray() : m_angularBasedPhotoTuningResolutions.Select(x => GetPhotoTuningResolutionText(x.Value[0])).ToArray());
            }


            // The resolution follows the quality by index, so it relies on both lists having the
            // same order.
            m_comboBoxResolution.SelectedIndex = m_comboBoxQuality.SelectedIndex;


            // The quality index is kept while the items are swapped, because clearing the items
            // drops the selection.
            var temp = m_comboBoxQuality.SelectedIndex;

            m_comboBoxQuality.Items.Clear();
            // Photo tuning with checked variations lists the photo tuning names; all other cases
            // list the four general qualities. Both lists have four entries, so the stored index
            // stays valid.
            m_comboBoxQuality.Items.AddRange((m_radioButtonPhotoTuning.Checked && m_checkedListBoxVariations.CheckedItems.Count != 0) ? m_orientedBasedPhotoTuningResolutions.Keys.ToArray() : new string[] { ControlsStrings.LOW, ControlsStrings.MEDIUM, ControlsStrings.HIGH, ControlsStrings.IMAGE_QUALITY_ULTRA });

            m_comboBoxQuality.SelectedIndex = temp;

            m_comboBoxRenderMode.Items.Clear();
            m_comboBoxRenderMode.Items.AddRange(new string[] { "CPU", "GPU RTX", "GPU CUDA" });
            m_comboBoxRenderMode.SelectedIndex = 0;

        }

        /// <summary>
        /// Update the main buttons depending on the selected tab.
        /// </summary>
        private void OnTabPagesChanged(object sender, EventArgs e)
        {
            if (m_tabControlPanoramaMode.SelectedTab == m_tabPageViewpoints)
            {
                UpdateViewpointsButtons();
            }
            else if (m_tabControlPanoramaMode.SelectedTab == m_tabPage2)
            {
                UpdateVariationsButtons();
            }
        }

        void OnVariationItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Blocks check changes that come from the mouse or keyboard. Real toggles go through
            // Options_Variations_MouseDown, which sets the flag.
            if (!m_manualCheckItemClickEvent)
            {
                e.NewValue = e.CurrentValue;
            }
        }
        #endregion // Events

        #region Variations

        private void OnBrowseOutputFilename(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                // The dialog only picks a name. All checks and prompts are off, because the file
                // and folder may not exist yet.
                saveFileDialog.CheckFileExists = false;
                saveFileDialog.CheckPathExists = false;
                saveFileDialog.OverwritePrompt = false;
                saveFileDialog.CreatePrompt = false;
                saveFileDialog.RestoreDirectory = false;
                saveFileDialog.InitialDirectory = m_defaultOutputDirectory;
                saveFileDialog.Filter = $"*{PanoramaFile.EXTENSION}|*{PanoramaFile.EXTENSION}";
                saveFileDialog.DefaultExt = PanoramaFile.EXTENSION;
                saveFileDialog.FileName = Path.GetFileName(m_textBoxOutputPanoramaFilename.Text);

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // A path inside the project's panorama folder is shown relative to it; a path
                    // outside stays absolute.
                    m_textBoxOutputPanoramaFilename.Text = GetRelativePath(saveFileDialog.FileName);
                    m_defaultOutputDirectory = Directory.GetParent(saveFileDialog.FileName).FullName;
                }
            }
        }

        /// <summary>
        /// Activates/Deactivates variations of day/night mode
        /// </summary>
        private void OnDayNightActivatedChanged(object sender, EventArgs e)
        {
            if (m_checkBoxDayNightVariations.Checked)
            {
                // This only warns: a room with no transparent window shapes gets little sunlight,
                // but the night variations are still added.
                if (!CheckForWindows())
                {
                    PritezaMessageBox.Show(this, ControlsStrings.ROOMWITHOUTWINDOWS + "\n", PritezaMessageBoxTypes.Attention);
                }
                ShowNightVariationsInInterface();
            }
            else
            {
                DeleteNightVariations();
            }

            //disable buttons for new generation if user not check any of the variations
            UpdateVariationsButtons();
        }

        /// <summary>
        /// Control for special situations: check if the room has any window with transparent shapes
        /// </summary>
        private bool CheckForWindows()
        {
            // True when at least one portal light has an aperture with transparent shapes.
            return ApertureCommands.LightCommands.GetPortalLights(m_currentDocument).Any(a => a.Aperture.GetTransparentShapes().Count > 0);
        }

        private RenderQuality GetSelectedPhotoTuningRenderQuality()
        {
            // The index matches the order of the quality combo. Any other index, such as -1 when
            // nothing is selected, falls back to LOW.
            switch (m_comboBoxQuality.SelectedIndex)
            {
                case 0:
                    return RenderQuality.LOW;
                case 1:
                    return RenderQuality.MEDIUM;
                case 2:
                    return RenderQuality.HIGH;
                case 3:
                    return RenderQuality.IQULTRA;
                default:
                    return RenderQuality.LOW;
            }

        }

        private Priteza.Framework.Rendering.RendererType GetMentalRayQuality()
        {
            // Outside photo tuning this returns the mental ray type; in photo tuning it returns
            // the CUDA type.
            if (!m_radioButtonPhotoTuning.Checked)
            {
                return Priteza.Framework.Rendering.RendererType.MENTALRAY;
            }

            return Priteza.Framework.Rendering.RendererType.GPUCUDA;
        }

        /// <summary>
        /// Select all variations.
        /// </summary>
        private void OnSelectAllVariationsClick(object sender, EventArgs e)
        {
            SetCheckAllVariations(m_checkedListBoxVariations, true);
        }

        /// <summary>
        /// Unselect all variations.
        /// </summary>
        private void OnUnselectAllVariationsClick(object sender, EventArgs e)
        {
            SetCheckAllVariations(m_checkedListBoxVariations, false);
        }
        private void OnIndexViewpointsChanged(object sender, EventArgs e)
        {
            if (m_tabControlPanoramaMode.SelectedTab == m_tabPageViewpoints)
            {
                var selectVp = m_checkedListBoxViewpoints.SelectedItem as Viewpoint;
                Framework.Get.DocumentManager.ViewpointManager.ActivateViewpoint(selectVp, Framework.Get.CurRoom);
                ActivatePanoPreview();
            }
            else if (m_tabControlPanoramaMode.SelectedTab == m_tabPage2)
            {
                // To preview a variation, its snapshot and lighting are activated for a moment and
                // then the default is restored, so the document ends up unchanged.
                RoomSnapshotWithLights selectVariation = (RoomSnapshotWithLights)m_checkedListBoxVariations.SelectedItem;

                using (new WaitCursor())
                {
                    ApertureCommands.RoomSnapshotApplier.ApplySnapshot(selectVariation.RoomSnapshot);
                    Framework.Get.Document.CurrentLightingMode = selectVariation.LightMode;
                    // Lets the scene apply the new snapshot and lighting before the cube faces are
                    // captured.
                    Application.DoEvents();

                    ActivatePanoPreview();

                    Framework.Get.Document.CurrentLightingMode = m_defaultVariation.LightMode;
                    m_currentVariation = selectVariation;
                    Application.DoEvents();
                    ApertureCommands.RoomSnapshotApplier.ApplySnapshot(m_defaultVariation.RoomSnapshot);
                }
            }
            m_labelClick.Visible = false;
        }
        private void IOnVariationSelected(object sender, EventArgs e)
        {
            RoomSnapshotWithLights selectVariation = (RoomSnapshotWithLights)m_checkedListBoxVariations.SelectedItem;
            // Assumes the preview picture box was added as the first control by
            // InitializeVariationsPreviews.
            PictureBox pictureBox = (PictureBox)(m_panelVariationPreview.Controls[0]);

            pictureBox.Image = selectVariation.RoomSnapshot.ThumbnailImage;
            // The hint label is shown while the chosen variation differs from the one the preview
            // last rendered.
            m_labelClick.Visible = !(selectVariation == m_currentVariation);
        }

        private void DayNightActivatedChanged()
        {
            // With no current room there is nothing to render, so the options stay disabled.
            if (Framework.Get.CurRoom == null)
            {
                DisablePanel();
                m_buttonEnqueue.Enabled = false;
                return;
            }

            // Offers to move the camera to the room center when it is outside the floor area or
            // above the ceiling.
            if (!GetInRoom()) //check if the camera is inside the room
            {
                if (PritezaMessageBox.Show(this, ControlsStrings.CAMERAOUTSIDETHEROOM + "\n", PritezaMessageBoxTypes.YESNO) == DialogResult.Yes)
                {
                    Framework.Get.DocumentManager.ViewpointManager.ActivateViewpoint(new CenterViewpoint(), Framework.Get.CurRoom);

                }
            }

            EnablePanel();

            if (m_currentDocument != Framework.Get.Document)
            {
                GetCurrentDocument();
            }

            m_roomSnapshots = new List<RoomSnapshotWithLights>();
            m_dayLightingMode = new LightingMode(Framework.Get.Document.CurrentLightingMode.Type);
            // The second mode is lights off, unless the current mode is already lights off; in
            // that case it is lights on at night.
            m_nightLightingMode = m_dayLightingMode.Type == LightingModeTypes.LightsOff ? new LightingMode(LightingModeTypes.LightsOnNight) : new LightingMode(LightingModeTypes.LightsOff);

            // Walking backwards while inserting at the front keeps the document order. Each
            // snapshot adds the day entry and then the night entry in front of it, so the list
            // holds pairs of night at an even index and day at an odd index. DeleteNightVariations
            // and ShowNightVariationsInInterface depend on this pairing.
            for (int i = Framework.Get.Document.VariationsManager.RoomSnapshots.Count - 1; i >= 0; i--)
            {
                RoomSnapshot roomSnapshot = Framework.Get.Document.VariationsManager.RoomSnapshots[i];
                // A snapshot with the current variation's name is deleted, because a fresh copy of
                // the current state is created below.
                if (roomSnapshot.Name != Framework.Get.Document.CurrentProjectVariationInfo.Name)
                {
                    LightingMode dayLightingMode = (LightingMode)m_dayLightingMode.DeepClone();
                    LightingMode nightLightingMode = (LightingMode)m_nightLightingMode.DeepClone();
                    // Called for its effect before the environment is read; its return value is
                    // not used.
                    roomSnapshot.GetRoom();

                    if (roomSnapshot.Environment != null)
                    {
                        // Assumes the environment has a lighting mode of each type; if not,
                        // indexing the empty list throws.
                        dayLightingMode.Sky = (Sky)roomSnapshot.Environment.LightingModes.Where(l => l.Type == m_dayLightingMode.Type).ToList()[0].Sky.DeepClone();
                        nightLightingMode.Sky = (Sky)roomSnapshot.Environment.LightingModes.Where(l => l.Type == m_nightLightingMode.Type).ToList()[0].Sky.DeepClone();
                    }

                    m_roomSnapshots.Insert(0, new RoomSnapshotWithLights(roomSnapshot, dayLightingMode));
                    m_roomSnapshots.Insert(0, new RoomSnapshotWithLights(roomSnapshot, nightLightingMode));
                }
                else
                {
                    Framework.Get.Document.VariationsManager.DeleteVariation(roomSnapshot);
                }
            }

            string projVariationName = Framework.Get.Document.CurrentProjectVariationInfo.Name;
            LightingMode currentLightingMode = (LightingMode)m_dayLightingMode.DeepClone();
            LightingMode otherLightingMode = (LightingMode)m_nightLightingMode.DeepClone();

            if (String.IsNullOrEmpty(projVariationName))
            {
                projVariationName = ControlsStrings.VARIATION;
            }

            // Snapshot of the current document under the current variation name.
            // ResetVariationsParameters deletes it again when the form is hidden.
            RoomSnapshot roomSnapshotCopy = Framework.Get.Document.VariationsManager.CreateSnapshot(projVariationName, ProjectThumbnailMaker.GetThumbnail(ModuleProperties.Instance.ProjectPreviewThumbnailSize), Framework.Get.Document, true);

            if (roomSnapshotCopy.Environment != null)
            {
                currentLightingMode.Sky = (Sky)roomSnapshotCopy.Environment.LightingModes.Where(l => l.Type == m_dayLightingMode.Type).ToList()[0].Sky.DeepClone();
                otherLightingMode.Sky = (Sky)roomSnapshotCopy.Environment.LightingModes.Where(l => l.Type == m_nightLightingMode.Type).ToList()[0].Sky.DeepClone();
            }

            m_defaultVariation = new RoomSnapshotWithLights(roomSnapshotCopy, currentLightingMode);

            m_defaultSnapshotInfo = Framework.Get.Document.CurrentProjectVariationInfo;

            // The current state goes at the front as a night/day pair, so it is listed first.
            m_roomSnapshots.Insert(0, m_defaultVariation);
            m_roomSnapshots.Insert(0, new RoomSnapshotWithLights(roomSnapshotCopy, otherLightingMode));
            m_currentVariation = m_defaultVariation;

            // A new renderer is created on every opening. The handler updates the progress bar for
            // each rendered image.
            m_renderer = new PanoramaRenderer();
            m_renderer.ImageRendered += OnImageRendered;

            InitializeOptions();

            InitVariations();

            InitViewpoints();

            //Update panorama preview with new viewpoint
            ActivatePanoPreview();

            string outputDirectory = m_defaultOutputDirectory;

            // if the m_defaultOutputDirectory is empty and the project has been just created, updates the default path with the "Untiled" folder.
            if (m_defaultOutputDirectory == null || m_defaultOutputDirectory.Contains("Untitled\\Panoramas"))
            {
                outputDirectory = Path.Combine(Framework.Get.DocumentManager.CurrentProjectFolder, "Panoramas");
            }

            // check if that directory exists, if it does not, then create it
            if (!Directory.Exists(outputDirectory))
            {
                Directory.CreateDirectory(outputDirectory);
            }

            // The "##" part, with '#' as the placeholder character, lets the generator pick the
            // next unused numbered file name in that folder.
            m_textBoxOutputPanoramaFilename.Text = GetRelativePath(FileNameGenerator.GenerateNextFileName(outputDirectory + "\\" + GetImageFileName() + "-##" + PanoramaFile.EXTENSION, '#'));

            m_defaultOutputDirectory = Directory.GetParent(GetFullPath()).FullName;

            m_progressBar.Visible = false;
            m_labelClick.Visible = false;
            m_cancelled = false;
            // Unchecking this reverts the list to day entries only if a previous opening left it
            // on.
            m_checkBoxDayNightVariations.Checked = false;

            m_comboBoxFormat.SelectedIndex = 0;

            m_cubicPanoramaViewer.AutoRotateUntilUserInput(true);

            
            InitializeVrOption();

            // Hides Turbo Tuning and moves its selection to Photo Tuning before the tune button
            // state is worked out.
            OnVraySceneRendererChanged(Framework.Get.PritezaSettings.ActivePhotoTuningRenderer);
            VraySceneRendererChanged(Framework.Get.PritezaSettings.ActivePhotoTuningRenderer);

           
            m_buttonTune.Enabled = AvailablePhotoTuningRenderVisibility(Framework.Get.PritezaSettings.ActivePhotoTuningRenderer, m_radioButton3DPano.Checked);

            // set the proper enabled state on the VR options
            OnVrOptionsCheckedChanged(null, EventArgs.Empty);

            // Applied last, so no earlier step can enable photo tuning again on a locked platform.
            LockRenderTechnologyOptionsByPlatform();

        }

        /// <summary>
        /// Prepare the viewpoint preview and the viewpoints list.
        /// </summary>
        private void InitViewpoints()
        {
            InitializeViewpointsPreviews();
            PreparingViewpoints();
        }

        /// <summary>
        /// Prepare the variation preview and the variations list.
        /// </summary>
        public void InitVariations()
        {
            InitializeVariationsPreviews();
            InitializePanoCreationInfo();
        }

        /// <summary>
        /// Delete the night variations created before.
        /// </summary>
        private void DeleteNightVariations()
        {
            RoomSnapshotWithLights selectedVariation = (RoomSnapshotWithLights)m_checkedListBoxVariations.SelectedItem;

            // move the selection to the day variation of the same snapshot
            if (selectedVariation.LightMode.Type == m_nightLightingMode.Type)
            {
                if (m_checkedListBoxVariations.SelectedIndex % 2 == 1)
                {
                    m_checkedListBoxVariations.SelectedIndex--;
                }
                else
                {
                    m_checkedListBoxVariations.SelectedIndex++;
                }
            }

            foreach (RoomSnapshotWithLights roomSnapshot in m_roomSnapshots.Where(roomSnapshot => roomSnapshot.LightMode.Type == m_nightLightingMode.Type))
            {
                m_checkedListBoxVariations.Items.Remove(roomSnapshot);
            }

            //check if the current snapshot no longer exists
            if (!m_checkedListBoxVariations.Items.Contains(m_currentVariation))
            {
                m_currentVariation = null;
            }

            List<RoomSnapshotWithLights> stillActiveVariations = m_checkedListBoxVariations.CheckedItems.Cast<RoomSnapshotWithLights>().ToList();

            //deactivate generation buttons if no variations are marked
            if (stillActiveVariations.Count == 0)
            {
                m_buttonEnqueue.Enabled = false;
                m_buttonRenderingQueue.Enabled = false;
                m_buttonRender.Enabled = false;
                return;
            }

            m_buttonEnqueue.Enabled = !m_radioButton3DPano.Checked;
            m_buttonRenderingQueue.Enabled = !m_radioButton3DPano.Checked;
        }

        private void CleanVariations()
        {
            m_checkedListBoxVariations.Items.Clear();
        }

        private void InitializeVariationsPreviews()
        {
            PictureBox pictureBoxVariation = new PictureBox
            {
                Height = m_panelVariationPreview.Height,
                Width = m_panelVariationPreview.Width,
                InitialImage = new Bitmap(Width, Height),
                SizeMode = PictureBoxSizeMode.StretchImage
            };

            m_panelVariationPreview.Controls.Add(pictureBoxVariation);
        }

        private void InitializeViewpointsPreviews()
        {
            PictureBox pictureBoxViewpoint = new PictureBox
            {
                Height = m_panelViewpointPreview.Height,
                Width = m_panelViewpointPreview.Width,
                InitialImage = new Bitmap(Width, Height),
                SizeMode = PictureBoxSizeMode.StretchImage
            };

            m_panelViewpointPreview.Controls.Add(pictureBoxViewpoint);
        }

        /// <summary>
        /// Restrict the render options to 3D on Windows XP or in a 32-bit process.
        /// </summary>
        private void LockRenderTechnologyOptionsByPlatform()
        {
#if OTHER_VERSION // another version's OS detector; .NET 4.8 does not run on Windows XP
            string operationSystem = OperationSystemDetector.GetOperationSystemInfoString();
            // Both Windows XP and 32-bit processes are limited to 3D panoramas.
            if (operationSystem.Contains("Windows XP") || Is32Bit())
#else
            if (Is32Bit())
#endif
            {
                m_radioButtonPhotoTuning.Enabled = false;
                m_radioButtonTurboTuning.Enabled = false;
                m_radioButton3DPano.Checked = true;
            }
        }

       
        /// <summary>
        /// Force the system restore the defautl resolution and the default deffered (because the rendering dialog can be close before the end of variation rendering.
        /// </summary>
        private void UpdateDefaultSnapshot()
        {

            // Activates the default snapshot again if a render left another one active, and
            // restores its stored flags.
            if (m_defaultVariation.RoomSnapshot.Name != Framework.Get.Document.CurrentProjectVariationInfo.Name)
            {
                ApertureCommands.RoomSnapshotApplier.ApplySnapshot(m_defaultVariation.RoomSnapshot);
                Framework.Get.Document.CurrentProjectVariationInfo.IsDefault = m_defaultSnapshotInfo.IsDefault;
                Framework.Get.Document.CurrentProjectVariationInfo.ThumbnailViewpoint = m_defaultSnapshotInfo.ThumbnailViewpoint;
            }

            if (m_defaultSnapshotInfo != null && m_defaultSnapshotInfo.Thumbnail != null)
            {
                Framework.Get.Document.CurrentProjectVariationInfo.SetThumbnail(m_defaultSnapshotInfo.Thumbnail);
            }
        }

        private bool GetInRoom()
        {
            // The camera must be inside the floor outline and below the room height; its height is
            // not checked against the floor.
            bool isXYInRoom = Framework.Get.CurRoom.Floor.Area.Contains(Framework.Get.Camera.Location.X, Framework.Get.Camera.Location.Y);
            bool isZInRoom = Framework.Get.Camera.Location.Z < Framework.Get.CurRoom.Height;

            return isXYInRoom && isZInRoom;
        }

        private void DisablePanel()
        {
            m_groupBoxRenderer.Enabled = false;
            m_groupBoxVariations.Enabled = false;
            m_buttonRender.Enabled = false;
        }

        private void EnablePanel()
        {
            m_groupBoxRenderer.Enabled = true;
            m_groupBoxVariations.Enabled = true;
            m_buttonRender.Enabled = true;
        }
        #endregion //Variations

        #region PanoSettings
        private void SaveSettings()
        {
            ModuleProperties.Instance.LastUsingResolution = m_comboBoxQuality.SelectedIndex;

            if (m_radioButton3DPano.Checked)
            {
                // The renderer enum is only a marker for the chosen radio button: GPURTX stands
                // for 3D, GPUCUDA for photo tuning and MENTALRAY for turbo tuning.
                // InitializeOptions reads it back the same way.
                ModuleProperties.Instance.LastUsingRenderer = (int)Framework.Rendering.RendererType.GPURTX;
            }
            else
            {
                ModuleProperties.Instance.LastUsingRenderer = m_radioButtonPhotoTuning.Checked ? (int)Framework.Rendering.RendererType.GPUCUDA : (int)Framework.Rendering.RendererType.MENTALRAY;
            }
        }

        /// <summary>
        /// Load Render Mode, Resolution and Quality from previous dialog.
        /// </summary>
        private void InitializeOptions()
        {
            // Restores the stored index directly. It must be a valid index of the quality combo,
            // which holds three items when the form is set up.
            m_comboBoxQuality.SelectedIndex = ModuleProperties.Instance.LastUsingResolution;

            
            // An unknown stored value leaves the radio buttons unchanged.
            switch (ModuleProperties.Instance.LastUsingRenderer)
            {
                case (int)Framework.Rendering.RendererType.GPURTX:
                    m_radioButton3DPano.Checked = true;
                    break;
                case (int)Framework.Rendering.RendererType.GPUCUDA:
                    m_radioButtonPhotoTuning.Checked = true;
                    break;
                case (int)Framework.Rendering.RendererType.MENTALRAY:
                    m_radioButtonTurboTuning.Checked = true;
                    break;
            }

            // enable/disable PhotoTuning Configurator's Button
            m_buttonTune.Enabled = AvailablePhotoTuningRenderVisibility(Framework.Get.PritezaSettings.ActivePhotoTuningRenderer,m_radioButton3DPano.Checked);
          
        }

       
        /// <summary>
        /// Method to choose to show or not Vray configurator button
        /// </summary>
        /// <param name="type"> type of vray being exploited </param>
        private void VraySceneRendererChanged(PhotoTuningRendererTypes type)
        {
            if (type == PhotoTuningRendererTypes.GPU)
            {
                m_buttonTune.Visible = false;
            }

            if (type == PhotoTuningRendererTypes.MENTALRAY)
            {
                m_buttonTune.Visible = true;
            }
        }

        /// <summary>
        /// Returns if the current plugin must display Vray configuration button
        /// </summary>
        /// <param name="type"></param>
        /// <param name="textureMapOptionSelected"></param>
        /// <returns></returns>
        private bool AvailablePhotoTuningRenderVisibility(PhotoTuningRendererTypes type, bool textureMapOptionSelected)
        {
            // The tune button is only usable in a photo tuning mode while the mental ray renderer
            // is active.
            if (!textureMapOptionSelected && type == PhotoTuningRendererTypes.MENTALRAY)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Hide the Turbo Tuning option
        /// </summary>
        /// <param name="type"></param>
        private void OnVraySceneRendererChanged(PhotoTuningRendererTypes type)
        {
            m_radioButtonTurboTuning.Visible = false;

            if (m_radioButtonTurboTuning.Checked)
            {
                m_radioButtonPhotoTuning.Checked = true;
            }
        }

        /// <summary>
        /// Shows the tracing dialog box
        /// </summary>
        private void OnButtonTunePressed(Object sender, EventArgs e)
        {
            if (AddOnsManager.IsAddonRegistered(MENTALRAY_ADD_IN_ID) && AddOnsManager.IsAllowed(MENTALRAY_ADD_IN_ID))
            {
                Framework.Get.OperationManager.Execute("void MentalRayExporter::ShowMentalRayPanoramaOptionsDialog(IWin32Window owner, RenderQuality quality, bool mentalRayEnable)", this, GetSelectedPhotoTuningRenderQuality(), m_radioButtonPhotoTuning.Checked);
            }
        }

        /// <summary>
        /// Keeps the VR and stereoscopic options consistent and stores the VR choice.
        /// </summary>
        private void OnVrOptionsCheckedChanged(object sender, EventArgs e)
        {
            // Turning VR on without the VR add-on is refused and undone. Setting Checked raises
            // this handler again with VR off.
            if (!IsVrAllowed() && m_checkBoxEnableVR.Checked)
            {
                PritezaMessageBox.Show(ControlsStrings.PRITEZA_LIVE_IS_REQUIRED);
                m_checkBoxEnableVR.Checked = false;
            }

            // Stereoscopic output needs VR and a photo tuning mode; otherwise it is both disabled
            // and cleared.
            if (m_checkBoxEnableVR.Checked && !m_radioButton3DPano.Checked)
            {
                m_checkBoxStereoScopicModeOn.Enabled = true;
            }
            else
            {
                m_checkBoxStereoScopicModeOn.Enabled = false;
                m_checkBoxStereoScopicModeOn.Checked = false;
            }

            PhotoTuningValues();
            ModuleProperties.Instance.EnableVrForPanoramas = m_checkBoxEnableVR.Checked;
        }
        #endregion //PanoSettings

        #region ProgressBar

        private void OnImageRendered(object sender, ImageRenderedClickArgs e)
        {
            // PathGenerated is used as a fraction of the range, for example 0.5 with a maximum of
            // 100 and a minimum of 0 gives 50. DoEvents repaints the bar during the render.
            m_progressBar.Value = (int)(m_progressBar.Maximum * e.PathGenerated + m_progressBar.Minimum);
            Application.DoEvents();
        }
        #endregion
        #region EXTRA METHODS
        /// <summary>
        /// Returns the full path.
        /// </summary>
        /// <returns>The full path.</returns>
        private string GetFullPath()
        {
            string fullPath;

            if (Path.IsPathRooted(m_textBoxOutputPanoramaFilename.Text))
            {
                fullPath = m_textBoxOutputPanoramaFilename.Text;
            }
            else
            {
                // A relative name is resolved against the custom picture folder when that setting
                // is on, and against the document's panorama folder otherwise.
                string projectFolderPath = Framework.Get.PritezaSettings.UseCustomOutputPictureFolder ? Framework.Get.PritezaSettings.CustomOutputPictureFolder : DocumentUtils.PanoramasFolder(Framework.Get.Document);

                fullPath = Path.Combine(projectFolderPath, m_textBoxOutputPanoramaFilename.Text);
            }

            return fullPath;
        }

        private string GetRelativePath(string panoramaPath)
        {
            // Slashes are normalized first, so the prefix test does not fail on mixed separators.
            panoramaPath = IOUtils.FixPathSlashes(panoramaPath);

            string panoramaFolderPath = IOUtils.FixPathSlashes(Path.Combine(Framework.Get.DocumentManager.CurrentProjectFolder, "Panoramas"));

            // Check if the panoramaFolderPath is a portion of panoramaPath
            if (panoramaPath.StartsWith(panoramaFolderPath))
            {
                // Just remove the project folder dir name plus the '\'
                return panoramaPath.Remove(0, panoramaFolderPath.Length + 1);
            }

            return panoramaPath;
        }
        #endregion //Auxiliar Methods

        #region NightDayVariations

        /// <summary>
        /// Call to the method to check if all or none variations are marked
        /// </summary>
        private void UpdateVariationsButtons()
        {
            List<RoomSnapshotWithLights> stillActiveVariations = m_checkedListBoxVariations.CheckedItems.Cast<RoomSnapshotWithLights>().ToList();

            //deactivate panorama creation buttons if no variations are marked
            if (stillActiveVariations.Count == 0)
            {
                m_buttonEnqueue.Enabled = false;
                m_buttonRenderingQueue.Enabled = false;
                m_buttonRender.Enabled = false;
            }
            else
            {
                m_buttonEnqueue.Enabled = !m_radioButton3DPano.Checked;
                m_buttonRenderingQueue.Enabled = !m_radioButton3DPano.Checked;
                m_buttonRender.Enabled = true;
            }
        }

        /// <summary>
        /// Triggered when mouse click is an item in CheckListBox. 
        /// Select, deselect all the variations and update ther view.
        /// </summary>
        void Options_Variations_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a click inside the checkbox part of a row toggles it. The rest of the row just
            // selects, because ItemCheck reverts any change that is not flagged.
            Point p = m_checkedListBoxVariations.PointToClient(Cursor.Position);

            for (int i = 0; i < m_checkedListBoxVariations.Items.Count; i++)
            {
                Rectangle rectangle = m_checkedListBoxVariations.GetItemRectangle(i);
                // The hit area is narrowed to the checkbox width, scaled for the screen DPI.
                rectangle.Width = DpiCompensateHelper.CompensateDpi(18); // checkbox itself has 16px width

                if (rectangle.Contains(p))
                {
                    m_manualCheckItemClickEvent = true;
                    bool isChecked = !this.m_checkedListBoxVariations.GetItemChecked(i);
                    m_checkedListBoxVariations.SetItemChecked(i, isChecked);
                    m_manualCheckItemClickEvent = false;
                    UpdateVariationsButtons();
                    break;
                }
            }
        }

        #endregion //NightDayVariations

        #region Viewpoints

        /// <summary>
        /// Call to the method to check if all or none viewpoints are marked
        /// </summary>
        private void UpdateViewpointsButtons()
        {
            CheckedListBox.CheckedItemCollection stillActiveVP = m_checkedListBoxViewpoints.CheckedItems;

            // disable panorama generation buttons and label if no ViewPoints are enabled
            if (stillActiveVP.Count == 0)
            {
                m_buttonRender.Enabled = false;
                m_buttonEnqueue.Enabled = false;
                m_buttonRenderingQueue.Enabled = false;
            }
            else
            {
                m_buttonEnqueue.Enabled = !m_radioButton3DPano.Checked;
                m_buttonRenderingQueue.Enabled = !m_radioButton3DPano.Checked;
                m_buttonRender.Enabled = true;
            }
        }

        /// <summary>
        /// Triggered when mouse click is an item in CheckListBox. 
        /// Select, deselect all the viewpoints and update ther view.
        /// </summary>
        void Options_Viewpoints_MouseDown(object sender, MouseEventArgs e)
        {
            Point p = m_checkedListBoxViewpoints.PointToClient(Cursor.Position);
            for (int i = 0; i < m_checkedListBoxViewpoints.Items.Count; i++)
            {
                Rectangle rectangle = m_checkedListBoxViewpoints.GetItemRectangle(i);
                rectangle.Width = DpiCompensateHelper.CompensateDpi(18); // checkbox itself has 16px width
                if (rectangle.Contains(p))
                {
                    m_enableCheckedChangeEventForViewpoints = true;
                    bool isChecked = !m_checkedListBoxViewpoints.GetItemChecked(i);
                    m_checkedListBoxViewpoints.SetItemChecked(i, isChecked);
                    m_enableCheckedChangeEventForViewpoints = false;
                    UpdateViewpointsButtons();
                    break;
                }
            }
        }

        /// <summary>
        /// Triggered when an item of the viewpoints CheckListBox changes its check state.
        /// Keeps the stored viewpoint copies in sync.
        /// </summary>
        void OnViewpointItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck is raised before the state changes. Setting NewValue back to CurrentValue
            // cancels changes that were not made on purpose.
            if (!m_enableCheckedChangeEventForViewpoints)
            {
                // since the check event occurs before the item is checked, we need to set up the value we want (as we want to avoid unwanted states)
                e.NewValue = e.CurrentValue;
            }

            Viewpoint activeViewpoint = m_checkedListBoxViewpoints.Items[e.Index] as Viewpoint;
            // The check state is stored on the item and on its stored copy, so PreparingViewpoints
            // can restore it next time.
            activeViewpoint.IsChecked = (e.NewValue == CheckState.Checked);

            Viewpoint SVP = m_shallowViewpoints.FirstOrDefault(a => a.GetUniqueViewpointName() == activeViewpoint.GetUniqueViewpointName());
            if (SVP != null)
                SVP.IsChecked = activeViewpoint.IsChecked;
        }

        /// <summary>
        /// Preview of the selected viewpoint
        /// </summary>
        private void OnIndexViewpointsChangedPreview(object sender, EventArgs e)
        {
            Viewpoint SelectedVP = (Viewpoint)this.m_checkedListBoxViewpoints.SelectedItem;
            if (m_panelViewpointPreview.Controls.Count > 0)
            {
                var PicturBox = (PictureBox)m_panelViewpointPreview.Controls[0];
                PicturBox.Image = m_renderer.GetViewPointPreviewImage(PicturBox.Size, SelectedVP, false);
            }

            // The click hint shows once the user picks a different viewpoint from before, because
            // the cube preview still shows the old view.
            if (m_viewpointIndex != -1 && m_viewpointIndex != m_checkedListBoxViewpoints.SelectedIndex)
            {
                m_labelClick.Visible = true;
            }

            m_viewpointIndex = m_checkedListBoxViewpoints.SelectedIndex;
        }
        #endregion //Viewpoints

        #region ThumbnailPanel


        /// <summary>
        /// Generate the cubic preview of the current view.
        /// </summary>
        private void ActivatePanoPreview()
        {
            // Builds six low-quality faces of THUMBNAIL_SZ square pixels for the cube preview.
            // Anything other than six bitmaps leaves the preview as it was.
            object cubicPanorama = OperationManager.Instance.Execute("Bitamp[] View3D::CreateCubicPanorama(int width, int height, RenderQuality renderQuality, ProgressHandler progressHandler)", THUMBNAIL_SZ, THUMBNAIL_SZ, RenderQuality.LOW, null);
            Bitmap[] faces = cubicPanorama as Bitmap[];

            if (faces != null && faces.Length == 6)
            {
                BitmapSizeOptions sizeOptions = BitmapSizeOptions.FromWidthAndHeight(THUMBNAIL_SZ, THUMBNAIL_SZ);
                BitmapSource face0 = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(faces[0].GetHbitmap(), IntPtr.Zero, System.Windows.Int32Rect.Empty, sizeOptions);
                BitmapSource face1 = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(faces[1].GetHbitmap(), IntPtr.Zero, System.Windows.Int32Rect.Empty, sizeOptions);
                BitmapSource face2 = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(faces[2].GetHbitmap(), IntPtr.Zero, System.Windows.Int32Rect.Empty, sizeOptions);
                BitmapSource face3 = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(faces[3].GetHbitmap(), IntPtr.Zero, System.Windows.Int32Rect.Empty, sizeOptions);
                BitmapSource face4 = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(faces[4].GetHbitmap(), IntPtr.Zero, System.Windows.Int32Rect.Empty, sizeOptions);
                BitmapSource face5 = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(faces[5].GetHbitmap(), IntPtr.Zero, System.Windows.Int32Rect.Empty, sizeOptions);

                // The viewer takes its faces in a different order than the renderer returns them,
                // so the indexes are reordered here.
                m_cubicPanoramaViewer.SetImages(face5, face1, face4, face0, face3, face2);
            }
        }

        /// <summary>
        /// Show the VR option as stored, if the VR add-on is available.
        /// </summary>
        private void InitializeVrOption()
        {
            //show/hide VR checkbox option
            if (!IsVrAllowed())
            {
                m_checkBoxEnableVR.Checked = false;
            }
            else
            {
                // The stored VR choice only applies while the VR add-on is available.
                m_checkBoxEnableVR.Checked = ModuleProperties.Instance.EnableVrForPanoramas;
            }
        }

        private static bool IsVrAllowed()
        {
            return AddOnsManager.IsAddonRegistered(VR_ADD_IN_ID) && AddOnsManager.IsAllowed(VR_ADD_IN_ID);
        }

        private void OnGenerateThumbnailPanorama_ProgressHandler(string absolutePath, Boolean configureForVR, String newViewName, List<RoomSnapshotWithLights> roomSnapshots)
        {
            try
            {
                DisablePanel();
                m_progressBar.Value = m_progressBar.Minimum;
                m_progressBar.Visible = true;
            
                // The progress handler asks OnPanoRenderingFormClosing whether to stop, so a Close
                // click can end the render early.
                absolutePath = m_renderer.Render3D(roomSnapshots, newViewName, GetSelectedPhotoTuningRenderQuality(), new ProgressHandler(m_progressBar, OnPanoRenderingFormClosing, 1), m_cubicPanoramaViewer.CameraPan, m_cubicPanoramaViewer.CameraTilt, m_cubicPanoramaViewer.CameraFov, true, configureForVR);

                // Cancelling is turned into an exception so that it skips opening the media view
                // and goes through the same cleanup.
                if (m_cancelled)
                {
                    // the user has cancelled the uploading process, so throw one exception
                    // and delete everything
                    throw new CancelOperationException();
                }

                Framework.Get.OperationManager.Execute("void MiroTo::ShowCurrentProjectMedia(string, Form)", newViewName, Framework.Get.EditionManager.CurrentEdtion?.MainForm);
            }
            catch (CancelOperationException)
            {
                // Clears the flag, so the next render does not stop at once.
                m_cancelled = false;
            }
            finally
            {
                // The cleanup runs on success, cancel and failure: it restores the default
                // snapshot and lighting, suggests the next file name, removes the temporary folder
                // and hides the dialog.
                UpdateDefaultSnapshot();
                Framework.Get.Document.CurrentLightingMode = m_defaultVariation.LightMode;
                EnablePanel();
                m_textBoxOutputPanoramaFilename.Text = GetRelativePath(FileNameGenerator.GenerateNextFileName(m_defaultOutputDirectory + "\\" + GetImageFileName() + "-##" + PanoramaFile.EXTENSION, '#'));


                m_progressBar.Value = m_progressBar.Maximum;
                m_progressBar.Visible = false;
                m_renderer.RemoveTempDirectory(absolutePath);

                if (Visible)
                {
                    Visible = false;
                }
            }
        }

        private void OnGeneratePanorama_ProgressHandler(string absolutePath, Boolean configureForVR, string panoramaName, List<Viewpoint> viewpoints)
        {
            try
            {
                DisablePanel();
                m_progressBar.Value = m_progressBar.Minimum;
                m_progressBar.Visible = true;

                // An empty Guid is passed as the last argument.
                absolutePath = m_renderer.Render3DPanoramaFromViewpoints(viewpoints, panoramaName, GetSelectedPhotoTuningRenderQuality(), new ProgressHandler(m_progressBar, OnPanoRenderingFormClosing, 1), configureForVR, default(Guid));

                if (m_cancelled)
                {
                    // the user has cancelled the uploading process, so throw one exception
                    // and delete everything
                    throw new CancelOperationException();
                }
            }
            catch (CancelOperationException)
            {
                m_cancelled = false;
            }
            finally
            {
                UpdateDefaultSnapshot();
                Framework.Get.Document.CurrentLightingMode = m_defaultVariation.LightMode;
                EnablePanel();
                m_textBoxOutputPanoramaFilename.Text = GetRelativePath(FileNameGenerator.GenerateNextFileName(m_defaultOutputDirectory + "\\" + GetImageFileName() + "-##" + PanoramaFile.EXTENSION, '#'));


                m_progressBar.Value = m_progressBar.Maximum;
                m_progressBar.Visible = false;

                m_renderer.RemoveTempDirectory(absolutePath);

                if (Visible)
                {
                    Visible = false;
                }
            }
        }

        /// <summary>
        /// Lets the rendering progress know whether the user has cancelled the process.
        /// </summary>
        private void OnPanoRenderingFormClosing(object sender, CancelEventArgs e)
        {
            // start message loop
            Application.DoEvents();

            // report the user's cancellation
            e.Cancel = m_cancelled;
        }
        #endregion

        #region Variations Iteraction

        /// <summary>
        /// Show the day and night variations, keeping the selection and the check state of each snapshot.
        /// </summary>
        private void ShowNightVariationsInInterface()
        {
            // The check states are read from the day-only list, one per snapshot, before the list
            // is rebuilt with both entries.
            object selVariation = m_checkedListBoxVariations.SelectedItem;
            List<CheckState> states = new List<CheckState>();

            for (int i = 0; i < m_checkedListBoxVariations.Items.Count; i++)
            {
                states.Add(m_checkedListBoxVariations.GetItemCheckState(i));
            }

            CleanVariations();

            foreach (RoomSnapshotWithLights roomSnapshot in m_roomSnapshots)
            {
                m_checkedListBoxVariations.Items.Add(roomSnapshot);
            }

            m_checkedListBoxVariations.SelectedItem = selVariation;

            for (int i = 0; i < states.Count; i++)
            {
                // Snapshot i of the day-only list becomes the pair at 2i and 2i+1, so both entries
                // get its former check state.
                m_checkedListBoxVariations.SetItemCheckState(i * 2, states[i]); //we have to do twice the index by 2 because at day/night we add to the array at the same time dayRoomShanpshot and NightRoomshnapshot
                m_checkedListBoxVariations.SetItemCheckState((i * 2) + 1, states[i]);

            }

        }
        /// <summary>
        /// Select, deselect all the variations and update ther view.
        /// </summary>
        private void SetCheckAllVariations(CheckedListBox checkedListBoxVariations, bool check)
        {
            for (int i = 0; i < checkedListBoxVariations.Items.Count; i++)
            {
                // The flag wraps each change, because OnVariationItemCheck reverts unflagged
                // changes.
                m_manualCheckItemClickEvent = true;     
                m_checkedListBoxVariations.SetItemChecked(i, check);
                m_manualCheckItemClickEvent = false;
            }
        }


        #endregion //Variations Interaction

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanoramaRenderingForm));
            this.m_groupBoxVariations = new SeparatedGroupBox(this.components);
            this.m_tabControlPanoramaMode = new AdvancedTabControl();
            this.m_tabPage2 = new AdvancedTabPage();
            this.m_tabPageViewpoints = new AdvancedTabPage();
            this.m_panelVariationPreview = new System.Windows.Forms.Panel();
            this.m_panelViewpointPreview = new System.Windows.Forms.Panel();
            this.m_groupBoxViewpoints = new SeparatedGroupBox(this.components);
            this.m_checkedListBoxViewpoints = new AdvancedCheckedListBox();
            this.m_checkedListBoxVariations = new AdvancedCheckedListBox();
            this.m_checkBoxDayNightVariations = new AdvancedCheckBox();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonEnqueue = new AdvancedButton();
            this.m_buttonGeneratePanoAndXML = new AdvancedButton();
            this.m_buttonRenderingQueue = new AdvancedButton();
            this.m_buttonRender = new AdvancedButton();
            this.m_buttonCancel = new AdvancedButton();
            this.m_contextMenuVariationsList = new System.Windows.Forms.ContextMenu();
            this.m_menuItemCheckAll = new AdvancedMenuItem();
            this.m_menuItemUncheckAll = new AdvancedMenuItem();
            this.m_buttonBrowseOutputImage = new AdvancedButton();
            this.m_labelOutputFilename = new AdvancedLabel();
            this.m_labelRenderer = new AdvancedLabel();
            this.m_labelMode = new AdvancedLabel();
            this.m_textBoxOutputPanoramaFilename = new AdvancedTextBox();
            this.m_panelPreview = new System.Windows.Forms.Panel();
            this.m_labelClick = new AdvancedLabel();
            this.m_elementHostCubicPanoramaPreview = new ElementHost();
            this.m_cubicPanoramaViewer = new CubicPanoramaViewer();
            this.m_labelImageFormat = new AdvancedLabel();
            this.m_comboBoxFormat = new AdvancedComboBox();
            this.m_radioButton3DPano = new AdvancedRadioButton();
            this.m_radioButtonPhotoTuning = new AdvancedRadioButton();
            this.m_radioButtonTurboTuning = new AdvancedRadioButton();
            this.m_labelResolutionAndQuality = new AdvancedLabel();
            this.m_labelResolution = new AdvancedLabel();
            this.m_labelQuality = new AdvancedLabel();
            this.m_comboBoxQuality = new AdvancedComboBox();
            this.m_comboBoxResolution = new AdvancedComboBox();
            this.m_comboBoxRenderMode = new AdvancedComboBox();
            this.m_buttonTune = new AdvancedButton();
            this.m_progressBar = new AdvancedProgressBar();
            this.m_groupBoxRenderer = new SeparatedGroupBox(this.components);
            this.m_checkBoxEnableVR = new AdvancedCheckBox();
            this.m_checkBoxStereoScopicModeOn = new AdvancedCheckBox();
            this.m_groupBoxVariations.SuspendLayout();
            this.m_groupBoxViewpoints.SuspendLayout();
            this.m_panelBottom.SuspendLayout();
            this.m_tabPageViewpoints.SuspendLayout();
            this.m_tabControlPanoramaMode.SuspendLayout();
            this.m_panelPreview.SuspendLayout();
            this.m_groupBoxRenderer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBoxVariations
            // 
            this.m_groupBoxVariations.BoldHeader = true;
            this.m_groupBoxVariations.BottomBorderImage = null;
            this.m_groupBoxVariations.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxVariations.Controls.Add(this.m_panelVariationPreview);
            this.m_groupBoxVariations.Controls.Add(this.m_checkedListBoxVariations);
            this.m_groupBoxVariations.Controls.Add(this.m_checkBoxDayNightVariations);
            this.m_groupBoxVariations.DrawLeftLine = false;
            this.m_groupBoxVariations.Location = new System.Drawing.Point(0, 0);
            this.m_groupBoxVariations.Name = "m_groupBoxVariations";
            this.m_groupBoxVariations.Size = new System.Drawing.Size(609, 365);
            this.m_groupBoxVariations.TabIndex = 0;
            this.m_groupBoxVariations.TabStop = false;
            this.m_groupBoxVariations.TopBorderImage = null;
            this.m_groupBoxVariations.TopBorderType = SeparatedGroupBoxBorderTypes.None;
            // 
            // m_panelVariationPreview
            // 
            this.m_panelVariationPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_panelVariationPreview.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_panelVariationPreview.Location = new System.Drawing.Point(266, 15);
            this.m_panelVariationPreview.Name = "m_panelVariationPreview";
            this.m_panelVariationPreview.Size = new System.Drawing.Size(312, 312);
            this.m_panelVariationPreview.TabIndex = 1;
            // 
            // m_checkedListBoxVariations
            // 
            this.m_checkedListBoxVariations.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_checkedListBoxVariations.FormattingEnabled = true;
            this.m_checkedListBoxVariations.Location = new System.Drawing.Point(8, 15);
            this.m_checkedListBoxVariations.Name = "m_checkedListBoxVariations";
            this.m_checkedListBoxVariations.Size = new System.Drawing.Size(252, 312);
            this.m_checkedListBoxVariations.IntegralHeight = false;
            this.m_checkedListBoxVariations.TabIndex = 0;
            this.m_checkedListBoxVariations.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnVariationItemCheck);
            this.m_checkedListBoxVariations.SelectedIndexChanged += new System.EventHandler(this.IOnVariationSelected);
            this.m_checkedListBoxVariations.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Options_Variations_MouseDown);
            this.m_checkedListBoxVariations.ContextMenu = this.m_contextMenuVariationsList;
            // 
            // m_checkBoxDayNightVariations
            // 
            this.m_checkBoxDayNightVariations.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_checkBoxDayNightVariations.Location = new System.Drawing.Point(8, 330);
            this.m_checkBoxDayNightVariations.Name = "m_checkBoxDayNightVariations";
            this.m_checkBoxDayNightVariations.TabIndex = 2;
            this.m_checkBoxDayNightVariations.Text = "Enable variation of lighting modes (Inside lights and Sunlight)";
            this.m_checkBoxDayNightVariations.UseVisualStyleBackColor = false;
            this.m_checkBoxDayNightVariations.CheckedChanged += new System.EventHandler(this.OnDayNightActivatedChanged);
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonEnqueue);
            this.m_panelBottom.Controls.Add(this.m_buttonRenderingQueue);
            this.m_panelBottom.Controls.Add(this.m_buttonRender);
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 748);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(609, 72);
            this.m_panelBottom.TabIndex = 2;
            // 
            // m_checkedListBoxViewpoints
            // 
            this.m_checkedListBoxViewpoints.BackColor = System.Drawing.SystemColors.Window;
            this.m_checkedListBoxViewpoints.FormattingEnabled = true;
            this.m_checkedListBoxViewpoints.IntegralHeight = false;
            this.m_checkedListBoxViewpoints.Name = "m_checkedListBoxViewpoints";
            this.m_checkedListBoxViewpoints.Location = new System.Drawing.Point(8, 15);
            this.m_checkedListBoxViewpoints.Size = new System.Drawing.Size(252, 315);
            this.m_checkedListBoxViewpoints.TabIndex = 0;
            this.m_checkedListBoxViewpoints.SelectedIndexChanged += new System.EventHandler(this.OnIndexViewpointsChangedPreview);
            this.m_checkedListBoxViewpoints.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnViewpointItemCheck);
            this.m_checkedListBoxViewpoints.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Options_Viewpoints_MouseDown);
            // 
            // m_groupBoxViewpoints
            // 
            this.m_groupBoxViewpoints.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.m_groupBoxViewpoints.BoldHeader = true;
            this.m_groupBoxViewpoints.BottomBorderImage = null;
            this.m_groupBoxViewpoints.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxViewpoints.Checked = false;
            this.m_groupBoxViewpoints.Controls.Add(this.m_panelViewpointPreview);
            this.m_groupBoxViewpoints.Controls.Add(this.m_checkedListBoxViewpoints);
            this.m_groupBoxViewpoints.DrawLeftLine = false;
            this.m_groupBoxViewpoints.Location = new System.Drawing.Point(0, 0);
            this.m_groupBoxViewpoints.Name = "m_groupBoxViewpoints";
            this.m_groupBoxViewpoints.Size = new System.Drawing.Size(609, 365);
            this.m_groupBoxViewpoints.TabIndex = 10;
            this.m_groupBoxViewpoints.TabStop = false;
            this.m_groupBoxViewpoints.TopBorderImage = null;
            this.m_groupBoxViewpoints.TopBorderType = SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxViewpoints.VisibleCheckbox = false;
            // 
            // m_panelViewpointPreview
            // 
            this.m_panelViewpointPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_panelViewpointPreview.Location = new System.Drawing.Point(266, 15);
            this.m_panelViewpointPreview.Name = "m_panelViewpointPreview";
            this.m_panelViewpointPreview.Size = new System.Drawing.Size(312, 315);
            this.m_panelViewpointPreview.TabIndex = 1;
            // 
            // m_buttonGeneratePanoAndXML
            // 
            this.m_buttonGeneratePanoAndXML.AdvancedMode = false;
            this.m_buttonGeneratePanoAndXML.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonGeneratePanoAndXML.AutoCheck = false;
            this.m_buttonGeneratePanoAndXML.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonGeneratePanoAndXML.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonGeneratePanoAndXML.BorderStyleLeft = BorderStyles.None;
            this.m_buttonGeneratePanoAndXML.BorderStyleRight = BorderStyles.None;
            this.m_buttonGeneratePanoAndXML.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonGeneratePanoAndXML.Checked = false;
            this.m_buttonGeneratePanoAndXML.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonGeneratePanoAndXML.Description = "";
            this.m_buttonGeneratePanoAndXML.DisabledIcon = null;
            this.m_buttonGeneratePanoAndXML.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
            this.m_buttonGeneratePanoAndXML.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonGeneratePanoAndXML.Icon = null;
            this.m_buttonGeneratePanoAndXML.IconMouseDown = null;
            this.m_buttonGeneratePanoAndXML.IconMouseOver = null;
            this.m_buttonGeneratePanoAndXML.IgnoreSkin = false;
            this.m_buttonGeneratePanoAndXML.Location = new System.Drawing.Point(293, 0);
            this.m_buttonGeneratePanoAndXML.Name = "m_buttonGeneratePanoAndXML";
            this.m_buttonGeneratePanoAndXML.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonGeneratePanoAndXML.ShowDialogIndicator = false;
            this.m_buttonGeneratePanoAndXML.ShowSettingsIndicator = false;
            this.m_buttonGeneratePanoAndXML.Size = new System.Drawing.Size(72, 72);
            this.m_buttonGeneratePanoAndXML.Style = ButtonStyles.Normal;
            this.m_buttonGeneratePanoAndXML.TabIndex = 1;
            this.m_buttonGeneratePanoAndXML.Text = "GeneratePanoAndXML";
            this.m_buttonGeneratePanoAndXML.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonGeneratePanoAndXML.TextAntiAlias = false;
            this.m_buttonGeneratePanoAndXML.TextOffset = 0;
            this.m_buttonGeneratePanoAndXML.UseVisualStyleBackColor = false;
            this.m_buttonGeneratePanoAndXML.Click += new System.EventHandler(this.OnRenderPanoramaPressed);
            // 
            // m_buttonEnqueue
            // 
            this.m_buttonEnqueue.AdvancedMode = false;
            this.m_buttonEnqueue.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonEnqueue.AutoCheck = false;
            this.m_buttonEnqueue.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonEnqueue.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonEnqueue.BorderStyleLeft = BorderStyles.None;
            this.m_buttonEnqueue.BorderStyleRight = BorderStyles.None;
            this.m_buttonEnqueue.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonEnqueue.Checked = false;
            this.m_buttonEnqueue.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonEnqueue.Description = "";
            this.m_buttonEnqueue.DisabledIcon = null;
            this.m_buttonEnqueue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
            this.m_buttonEnqueue.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonEnqueue.Icon = null;
            this.m_buttonEnqueue.IconMouseDown = null;
            this.m_buttonEnqueue.IconMouseOver = null;
            this.m_buttonEnqueue.IgnoreSkin = false;
            this.m_buttonEnqueue.Location = new System.Drawing.Point(393, 0);
            this.m_buttonEnqueue.Name = "m_buttonEnqueue";
            this.m_buttonEnqueue.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonEnqueue.ShowDialogIndicator = false;
            this.m_buttonEnqueue.ShowSettingsIndicator = false;
            this.m_buttonEnqueue.Size = new System.Drawing.Size(72, 72);
            this.m_buttonEnqueue.Style = ButtonStyles.Normal;
            this.m_buttonEnqueue.TabIndex = 1;
            this.m_buttonEnqueue.Text = "Enqueue";
            this.m_buttonEnqueue.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonEnqueue.TextAntiAlias = false;
            this.m_buttonEnqueue.TextOffset = 0;
            this.m_buttonEnqueue.UseVisualStyleBackColor = false;
            this.m_buttonEnqueue.Click += new System.EventHandler(this.OnRenderPanoramaPressed);
            // 
            // m_buttonRenderingQueue
            // 
            this.m_buttonRenderingQueue.AdvancedMode = false;
            this.m_buttonRenderingQueue.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonRenderingQueue.AutoCheck = false;
            this.m_buttonRenderingQueue.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRenderingQueue.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRenderingQueue.BorderStyleLeft = BorderStyles.None;
            this.m_buttonRenderingQueue.BorderStyleRight = BorderStyles.None;
            this.m_buttonRenderingQueue.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRenderingQueue.Checked = false;
            this.m_buttonRenderingQueue.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonRenderingQueue.Description = "";
            this.m_buttonRenderingQueue.DisabledIcon = null;
            this.m_buttonRenderingQueue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
            this.m_buttonRenderingQueue.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRenderingQueue.Icon = null;
            this.m_buttonRenderingQueue.IconMouseDown = null;
            this.m_buttonRenderingQueue.IconMouseOver = null;
            this.m_buttonRenderingQueue.IgnoreSkin = false;
            this.m_buttonRenderingQueue.Location = new System.Drawing.Point(465, 0);
            this.m_buttonRenderingQueue.Name = "m_buttonRenderingQueue";
            this.m_buttonRenderingQueue.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRenderingQueue.ShowDialogIndicator = false;
            this.m_buttonRenderingQueue.ShowSettingsIndicator = false;
            this.m_buttonRenderingQueue.Size = new System.Drawing.Size(72, 72);
            this.m_buttonRenderingQueue.Style = ButtonStyles.Normal;
            this.m_buttonRenderingQueue.TabIndex = 1;
            this.m_buttonRenderingQueue.Text = "Show Queue";
            this.m_buttonRenderingQueue.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonRenderingQueue.TextAntiAlias = false;
            this.m_buttonRenderingQueue.TextOffset = 0;
            this.m_buttonRenderingQueue.UseVisualStyleBackColor = false;
            this.m_buttonRenderingQueue.Click += new System.EventHandler(this.OnViewRenderingSettings);
            // 
            // m_buttonRender
            // 
            this.m_buttonRender.AdvancedMode = false;
            this.m_buttonRender.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonRender.AutoCheck = false;
            this.m_buttonRender.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRender.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRender.BorderStyleLeft = BorderStyles.None;
            this.m_buttonRender.BorderStyleRight = BorderStyles.None;
            this.m_buttonRender.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRender.Checked = false;
            this.m_buttonRender.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonRender.Description = "";
            this.m_buttonRender.DisabledIcon = null;
            this.m_buttonRender.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
            this.m_buttonRender.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRender.Icon = null;
            this.m_buttonRender.IconMouseDown = null;
            this.m_buttonRender.IconMouseOver = null;
            this.m_buttonRender.IgnoreSkin = false;
            this.m_buttonRender.Location = new System.Drawing.Point(537, 0);
            this.m_buttonRender.Name = "m_buttonRender";
            this.m_buttonRender.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRender.ShowDialogIndicator = false;
            this.m_buttonRender.ShowSettingsIndicator = false;
            this.m_buttonRender.Size = new System.Drawing.Size(72, 72);
            this.m_buttonRender.Style = ButtonStyles.Normal;
            this.m_buttonRender.TabIndex = 2;
            this.m_buttonRender.Text = "Create";
            this.m_buttonRender.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonRender.TextAntiAlias = false;
            this.m_buttonRender.TextOffset = 0;
            this.m_buttonRender.UseVisualStyleBackColor = false;
            this.m_buttonRender.Click += new System.EventHandler(this.OnRenderPanoramaPressed);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(393, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 72);
            this.m_buttonCancel.Style = ButtonStyles.Normal;
            this.m_buttonCancel.TabIndex = 0;
            this.m_buttonCancel.Text = "Close";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.Click += new System.EventHandler(this.OnCancelClick);
            this.m_buttonCancel.Hide();
            // 
            // m_contextMenuVariationsList
            // 
            this.m_contextMenuVariationsList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.m_menuItemCheckAll, this.m_menuItemUncheckAll });
            this.m_contextMenuVariationsList.Name = "m_contextMenuVariationsList";
            // 
            // m_menuItemCheckAll
            // 
            this.m_menuItemCheckAll.Index = 0;
            this.m_menuItemCheckAll.Name = "m_menuItemCheckAll";
            this.m_menuItemCheckAll.Text = "";
            this.m_menuItemCheckAll.Click += new System.EventHandler(this.OnSelectAllVariationsClick);
            // 
            // m_menuItemUncheckAll
            // 
            this.m_menuItemUncheckAll.Index = 1;
            this.m_menuItemUncheckAll.Name = "m_menuItemUncheckAll";
            this.m_menuItemUncheckAll.Text = "";
            this.m_menuItemUncheckAll.Click += new System.EventHandler(this.OnUnselectAllVariationsClick);
            // 
            // m_buttonBrowseOutputImage
            // 
            this.m_buttonBrowseOutputImage.AdvancedMode = false;
            this.m_buttonBrowseOutputImage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonBrowseOutputImage.AutoCheck = false;
            this.m_buttonBrowseOutputImage.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonBrowseOutputImage.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonBrowseOutputImage.BorderStyleLeft = BorderStyles.None;
            this.m_buttonBrowseOutputImage.BorderStyleRight = BorderStyles.None;
            this.m_buttonBrowseOutputImage.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonBrowseOutputImage.Checked = false;
            this.m_buttonBrowseOutputImage.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonBrowseOutputImage.Description = "Browse";
            this.m_buttonBrowseOutputImage.DisabledIcon = null;
            this.m_buttonBrowseOutputImage.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonBrowseOutputImage.Icon = null;
            this.m_buttonBrowseOutputImage.IconMouseDown = null;
            this.m_buttonBrowseOutputImage.IconMouseOver = null;
            this.m_buttonBrowseOutputImage.IgnoreSkin = false;
            this.m_buttonBrowseOutputImage.Location = new System.Drawing.Point(448, 312);
            this.m_buttonBrowseOutputImage.Name = "m_buttonBrowseOutputImage";
            this.m_buttonBrowseOutputImage.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonBrowseOutputImage.ShowDialogIndicator = false;
            this.m_buttonBrowseOutputImage.ShowSettingsIndicator = false;
            this.m_buttonBrowseOutputImage.Size = new System.Drawing.Size(20, 22);
            this.m_buttonBrowseOutputImage.Style = ButtonStyles.Flat;
            this.m_buttonBrowseOutputImage.TabIndex = 12;
            this.m_buttonBrowseOutputImage.Text = "...";
            this.m_buttonBrowseOutputImage.TextAntiAlias = false;
            this.m_buttonBrowseOutputImage.TextOffset = 0;
            this.m_buttonBrowseOutputImage.UseVisualStyleBackColor = false;
            this.m_buttonBrowseOutputImage.Click += new System.EventHandler(this.OnBrowseOutputFilename);
            // 
            // m_labelOutputFilename
            // 
            this.m_labelOutputFilename.BackColor = System.Drawing.Color.Transparent;
            this.m_labelOutputFilename.Location = new System.Drawing.Point(29, 287);
            this.m_labelOutputFilename.Name = "m_labelOutputFilename";
            this.m_labelOutputFilename.Size = new System.Drawing.Size(278, 17);
            this.m_labelOutputFilename.TabIndex = 9;
            this.m_labelOutputFilename.Text = "Image file name:";
            this.m_labelOutputFilename.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_labelRenderer
            // 
            this.m_labelRenderer.BackColor = System.Drawing.Color.Transparent;
            this.m_labelRenderer.Location = new System.Drawing.Point(29, 26);
            this.m_labelRenderer.Name = "m_labelRenderer";
            this.m_labelRenderer.Size = new System.Drawing.Size(215, 17);
            this.m_labelRenderer.TabIndex = 0;
            this.m_labelRenderer.Text = "Rendering engine:";
            this.m_labelRenderer.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_labelMode
            // 
            this.m_labelMode.BackColor = System.Drawing.Color.Transparent;
            this.m_labelMode.Location = new System.Drawing.Point(29, 120);
            this.m_labelMode.Name = "m_labelMode";
            this.m_labelMode.Size = new System.Drawing.Size(215, 17);
            this.m_labelMode.TabIndex = 0;
            this.m_labelMode.Text = "Mode:";
            this.m_labelMode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_textBoxOutputPanoramaFilename
            // 
            this.m_textBoxOutputPanoramaFilename.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_textBoxOutputPanoramaFilename.AutoSize = false;
            this.m_textBoxOutputPanoramaFilename.Location = new System.Drawing.Point(64, 312);
            this.m_textBoxOutputPanoramaFilename.MinimumSize = new System.Drawing.Size(384, 22);
            this.m_textBoxOutputPanoramaFilename.MaximumSize = new System.Drawing.Size(384, 22);
            this.m_textBoxOutputPanoramaFilename.Name = "m_textBoxOutputPanoramaFilename";
            this.m_textBoxOutputPanoramaFilename.Size = new System.Drawing.Size(384, 22);
            this.m_textBoxOutputPanoramaFilename.TabIndex = 11;
            // 
            // m_panelPreview
            // 
            this.m_panelPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_panelPreview.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_panelPreview.Controls.Add(this.m_labelClick);
            this.m_panelPreview.Controls.Add(this.m_elementHostCubicPanoramaPreview);
            this.m_panelPreview.Location = new System.Drawing.Point(266, 20);
            this.m_panelPreview.Name = "m_panelPreview";
            this.m_panelPreview.Size = new System.Drawing.Size(316, 190);
            this.m_panelPreview.TabIndex = 0;
            // 
            // m_labelClick
            // 
            this.m_labelClick.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_labelClick.Location = new System.Drawing.Point(0, 0);
            this.m_labelClick.Name = "m_labelClick";
            this.m_labelClick.Size = new System.Drawing.Size(316, 190);
            this.m_labelClick.TabIndex = 0;
            this.m_labelClick.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_labelClick.Visible = false;
            this.m_labelClick.Click += new System.EventHandler(this.OnIndexViewpointsChanged);
            // 
            // m_elementHostCubicPanoramaPreview
            // 
            this.m_elementHostCubicPanoramaPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_elementHostCubicPanoramaPreview.Location = new System.Drawing.Point(0, 0);
            this.m_elementHostCubicPanoramaPreview.Name = "m_elementHostCubicPanoramaPreview";
            this.m_elementHostCubicPanoramaPreview.Size = new System.Drawing.Size(316, 190);
            this.m_elementHostCubicPanoramaPreview.TabIndex = 0;
            this.m_elementHostCubicPanoramaPreview.Child = this.m_cubicPanoramaViewer;
            // 
            // m_labelImageFormat
            // 
            this.m_labelImageFormat.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_labelImageFormat.BackColor = System.Drawing.Color.Transparent;
            this.m_labelImageFormat.Location = new System.Drawing.Point(477, 278);
            this.m_labelImageFormat.Name = "m_labelImageFormat";
            this.m_labelImageFormat.Size = new System.Drawing.Size(109, 26);
            this.m_labelImageFormat.TabIndex = 10;
            this.m_labelImageFormat.Text = "Panorama format:";
            this.m_labelImageFormat.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_comboBoxFormat
            // 
            this.m_comboBoxFormat.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_comboBoxFormat.FormattingEnabled = true;
            this.m_comboBoxFormat.Items.AddRange(new object[] { "PriteZa panorama" });
            this.m_comboBoxFormat.Location = new System.Drawing.Point(478, 312);
            this.m_comboBoxFormat.Name = "m_comboBoxFormat";
            this.m_comboBoxFormat.Size = new System.Drawing.Size(108, 21);
            this.m_comboBoxFormat.TabIndex = 13;
            this.m_comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // m_radioButton3DPano
            // 
            this.m_radioButton3DPano.AutoSize = true;
            this.m_radioButton3DPano.Location = new System.Drawing.Point(64, 50);
            this.m_radioButton3DPano.Name = "m_radioButton3D";
            this.m_radioButton3DPano.Size = new System.Drawing.Size(39, 17);
            this.m_radioButton3DPano.TabIndex = 1;
            this.m_radioButton3DPano.TabStop = true;
            this.m_radioButton3DPano.Text = "3D";
            this.m_radioButton3DPano.UseVisualStyleBackColor = true;
            this.m_radioButton3DPano.CheckedChanged += new System.EventHandler(this.OnRenderModeChanged);
            // 
            // m_radioButtonPhotoTuning
            // 
            this.m_radioButtonPhotoTuning.AutoSize = true;
            this.m_radioButtonPhotoTuning.Location = new System.Drawing.Point(64, 75);
            this.m_radioButtonPhotoTuning.Name = "m_radioButtonPhotoTuning";
            this.m_radioButtonPhotoTuning.Size = new System.Drawing.Size(89, 17);
            this.m_radioButtonPhotoTuning.TabIndex = 2;
            this.m_radioButtonPhotoTuning.TabStop = true;
            this.m_radioButtonPhotoTuning.Text = "Photo Tuning";
            this.m_radioButtonPhotoTuning.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonTurboTuning
            // 
            this.m_radioButtonTurboTuning.AutoSize = true;
            this.m_radioButtonTurboTuning.Location = new System.Drawing.Point(64, 100);
            this.m_radioButtonTurboTuning.Name = "m_radioButtonTurboTuning";
            this.m_radioButtonTurboTuning.Size = new System.Drawing.Size(89, 17);
            this.m_radioButtonTurboTuning.TabIndex = 3;
            this.m_radioButtonTurboTuning.TabStop = true;
            this.m_radioButtonTurboTuning.Text = "Turbo Tuning";
            this.m_radioButtonTurboTuning.UseVisualStyleBackColor = true;
            // 
            // m_labelResolutionAndQuality
            // 
            this.m_labelResolutionAndQuality.BackColor = System.Drawing.Color.Transparent;
            this.m_labelResolutionAndQuality.Location = new System.Drawing.Point(29, 237);
            this.m_labelResolutionAndQuality.Name = "m_labelResolutionAndQuality";
            this.m_labelResolutionAndQuality.Size = new System.Drawing.Size(215, 17);
            this.m_labelResolutionAndQuality.TabIndex = 7;
            this.m_labelResolutionAndQuality.Text = "Picture Size / Quality:";
            this.m_labelResolutionAndQuality.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_labelQuality
            // 
            this.m_labelQuality.BackColor = System.Drawing.Color.Transparent;
            this.m_labelQuality.Location = new System.Drawing.Point(29, 237);
            this.m_labelQuality.Name = "m_labelQuality";
            this.m_labelQuality.Size = new System.Drawing.Size(215, 17);
            this.m_labelQuality.TabIndex = 7;
            this.m_labelQuality.Visible = false;
            this.m_labelQuality.Text = "Quality:";
            this.m_labelQuality.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_labelResolution
            // 
            this.m_labelResolution.BackColor = System.Drawing.Color.Transparent;
            this.m_labelResolution.Location = new System.Drawing.Point(200, 237);
            this.m_labelResolution.Name = "m_labelResolution";
            this.m_labelResolution.Size = new System.Drawing.Size(215, 17);
            this.m_labelResolution.TabIndex = 7;
            this.m_labelResolution.Visible = false;
            this.m_labelResolution.Text = "Resolution:";
            this.m_labelResolution.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_comboBoxQuality
            // 
            this.m_comboBoxQuality.FormattingEnabled = true;
            this.m_comboBoxQuality.Location = new System.Drawing.Point(64, 263);
            this.m_comboBoxQuality.Name = "m_comboBoxQuality";
            this.m_comboBoxQuality.Size = new System.Drawing.Size(121, 21);
            this.m_comboBoxQuality.TabIndex = 8;
            this.m_comboBoxQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // m_comboBoxResolution
            // 
            this.m_comboBoxResolution.FormattingEnabled = true;
            this.m_comboBoxResolution.Location = new System.Drawing.Point(200, 263);
            this.m_comboBoxResolution.Name = "m_comboBoxResolution";
            this.m_comboBoxResolution.Size = new System.Drawing.Size(121, 21);
            this.m_comboBoxResolution.TabIndex = 8;
            this.m_comboBoxResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // m_comboBoxRenderMode
            // 
            this.m_comboBoxRenderMode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_comboBoxRenderMode.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_comboBoxRenderMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_comboBoxRenderMode.DrawText = true;
            this.m_comboBoxRenderMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxRenderMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxRenderMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
            this.m_comboBoxRenderMode.ItemImageShift = 0;
            this.m_comboBoxRenderMode.ItemTextShift = 0f;
            this.m_comboBoxRenderMode.Location = new System.Drawing.Point(340, 263);
            this.m_comboBoxRenderMode.Name = "m_comboBoxRenderMode";
            this.m_comboBoxRenderMode.Size = new System.Drawing.Size(121, 21);
            this.m_comboBoxRenderMode.TabIndex = 9;
            // 
            // m_buttonTune
            // 
            this.m_buttonTune.AdvancedMode = false;
            this.m_buttonTune.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonTune.AutoCheck = false;
            this.m_buttonTune.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonTune.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonTune.BorderStyleLeft = BorderStyles.None;
            this.m_buttonTune.BorderStyleRight = BorderStyles.None;
            this.m_buttonTune.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonTune.Checked = false;
            this.m_buttonTune.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonTune.Description = "";
            this.m_buttonTune.DisabledIcon = null;
            this.m_buttonTune.Enabled = false;
            this.m_buttonTune.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
            this.m_buttonTune.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonTune.Icon = null;
            this.m_buttonTune.IconMouseDown = null;
            this.m_buttonTune.IconMouseOver = null;
            this.m_buttonTune.IgnoreSkin = false;
            this.m_buttonTune.Location = new System.Drawing.Point(266, 218);
            this.m_buttonTune.Name = "m_buttonTune";
            this.m_buttonTune.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonTune.ShowDialogIndicator = false;
            this.m_buttonTune.ShowSettingsIndicator = false;
            this.m_buttonTune.Size = new System.Drawing.Size(320, 40);
            this.m_buttonTune.Style = ButtonStyles.Flat;
            this.m_buttonTune.TabIndex = 6;
            this.m_buttonTune.Text = "Tune...";
            this.m_buttonTune.TextAntiAlias = false;
            this.m_buttonTune.TextOffset = 0;
            this.m_buttonTune.UseVisualStyleBackColor = false;
            this.m_buttonTune.Click += new System.EventHandler(this.OnButtonTunePressed);
            // 
            // m_progressBar
            // 
            this.m_progressBar.Location = new System.Drawing.Point(11, 338);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(585, 14);
            this.m_progressBar.TabIndex = 12;
            this.m_progressBar.Visible = false;
            // 
            // m_groupBoxRenderer
            // 
            this.m_groupBoxRenderer.BoldHeader = true;
            this.m_groupBoxRenderer.BottomBorderImage = null;
            this.m_groupBoxRenderer.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxRenderer.Controls.Add(this.m_checkBoxStereoScopicModeOn);
            this.m_groupBoxRenderer.Controls.Add(this.m_checkBoxEnableVR);
            this.m_groupBoxRenderer.Controls.Add(this.m_progressBar);
            this.m_groupBoxRenderer.Controls.Add(this.m_buttonTune);
            this.m_groupBoxRenderer.Controls.Add(this.m_comboBoxQuality);
            this.m_groupBoxRenderer.Controls.Add(this.m_comboBoxResolution);
            this.m_groupBoxRenderer.Controls.Add(this.m_comboBoxRenderMode);
            this.m_groupBoxRenderer.Controls.Add(this.m_labelResolutionAndQuality);
            this.m_groupBoxRenderer.Controls.Add(this.m_labelQuality);
            this.m_groupBoxRenderer.Controls.Add(this.m_labelResolution);
            this.m_groupBoxRenderer.Controls.Add(this.m_radioButtonTurboTuning);
            this.m_groupBoxRenderer.Controls.Add(this.m_radioButtonPhotoTuning);
            this.m_groupBoxRenderer.Controls.Add(this.m_radioButton3DPano);
            this.m_groupBoxRenderer.Controls.Add(this.m_comboBoxFormat);
            this.m_groupBoxRenderer.Controls.Add(this.m_labelImageFormat);
            this.m_groupBoxRenderer.Controls.Add(this.m_panelPreview);
            this.m_groupBoxRenderer.Controls.Add(this.m_textBoxOutputPanoramaFilename);
            this.m_groupBoxRenderer.Controls.Add(this.m_labelRenderer);
            this.m_groupBoxRenderer.Controls.Add(this.m_labelMode);
            this.m_groupBoxRenderer.Controls.Add(this.m_labelOutputFilename);
            this.m_groupBoxRenderer.Controls.Add(this.m_buttonBrowseOutputImage);
            this.m_groupBoxRenderer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_groupBoxRenderer.DrawLeftLine = false;
            this.m_groupBoxRenderer.Location = new System.Drawing.Point(0, 378);
            this.m_groupBoxRenderer.Name = "m_groupBoxRenderer";
            this.m_groupBoxRenderer.Size = new System.Drawing.Size(609, 358);
            this.m_groupBoxRenderer.TabIndex = 1;
            this.m_groupBoxRenderer.TabStop = false;
            this.m_groupBoxRenderer.Text = "Options";
            this.m_groupBoxRenderer.TextLocationX = 16;
            this.m_groupBoxRenderer.TopBorderImage = null;
            this.m_groupBoxRenderer.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_checkBoxEnableVR
            // 
            this.m_checkBoxEnableVR.Location = new System.Drawing.Point(64, 143);
            this.m_checkBoxEnableVR.Name = "m_checkBoxEnableVR";
            this.m_checkBoxEnableVR.Size = new System.Drawing.Size(180, 20);
            this.m_checkBoxEnableVR.TabIndex = 4;
            this.m_checkBoxEnableVR.Text = "Virtual Reality";
            this.m_checkBoxEnableVR.UseVisualStyleBackColor = true;
            this.m_checkBoxEnableVR.CheckedChanged += new System.EventHandler(this.OnVrOptionsCheckedChanged);
            // 
            // m_checkBoxStereoScopicModeOn
            // 
            this.m_checkBoxStereoScopicModeOn.Location = new System.Drawing.Point(64, 168);
            this.m_checkBoxStereoScopicModeOn.Name = "m_checkBoxStereoScopicModeOn";
            this.m_checkBoxStereoScopicModeOn.Size = new System.Drawing.Size(230, 20);
            this.m_checkBoxStereoScopicModeOn.TabIndex = 5;
            this.m_checkBoxStereoScopicModeOn.Text = "Stereoscopic";
            this.m_checkBoxStereoScopicModeOn.UseVisualStyleBackColor = true;
            this.m_checkBoxStereoScopicModeOn.CheckedChanged += new System.EventHandler(this.OnVrOptionsCheckedChanged);
            // 
            // m_tabControlPanoramaMode
            // 
            this.m_tabControlPanoramaMode.ActiveBackgroundColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.m_tabControlPanoramaMode.BackColorGradient = System.Drawing.Color.White;
            this.m_tabControlPanoramaMode.BackColorGradientSelected = System.Drawing.Color.White;
            this.m_tabControlPanoramaMode.BoldFont = false;
            this.m_tabControlPanoramaMode.ControlColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.m_tabControlPanoramaMode.Controls.Add(this.m_tabPageViewpoints);
            this.m_tabControlPanoramaMode.Controls.Add(this.m_tabPage2);
            this.m_tabControlPanoramaMode.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.m_tabControlPanoramaMode.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_tabControlPanoramaMode.ForeColorGradientSelected = System.Drawing.Color.FromArgb(180, 180, 180);
            this.m_tabControlPanoramaMode.HotTrack = true;
            this.m_tabControlPanoramaMode.LeftActiveLine = false;
            this.m_tabControlPanoramaMode.LeftBorder = false;
            this.m_tabControlPanoramaMode.LineActiveStatusColor = System.Drawing.Color.FromArgb(235, 93, 11);
            this.m_tabControlPanoramaMode.LineStatusColor = System.Drawing.Color.FromArgb(213, 213, 213);
            this.m_tabControlPanoramaMode.Location = new System.Drawing.Point(0, 0);
            this.m_tabControlPanoramaMode.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabControlPanoramaMode.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.m_tabControlPanoramaMode.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(178, 178, 178);
            this.m_tabControlPanoramaMode.Name = "m_tabControlPanoramaMode";
            this.m_tabControlPanoramaMode.SelectedIndex = 0;
            this.m_tabControlPanoramaMode.Size = new System.Drawing.Size(609, 390);
            this.m_tabControlPanoramaMode.Style = AdvancedTabControlStyle.Normal;
            this.m_tabControlPanoramaMode.TabButtonBackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_tabControlPanoramaMode.TabIndex = 16;
            this.m_tabControlPanoramaMode.TextColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.m_tabControlPanoramaMode.SelectedIndexChanged += new System.EventHandler(this.OnTabPagesChanged);
            // 
            // m_tabPageViewpoints
            // 
            this.m_tabPageViewpoints.Controls.Add(this.m_groupBoxViewpoints);
            this.m_tabPageViewpoints.Location = new System.Drawing.Point(4, 25);
            this.m_tabPageViewpoints.Name = "m_tabPageViewpoints";
            this.m_tabPageViewpoints.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageViewpoints.Size = new System.Drawing.Size(601, 361);
            this.m_tabPageViewpoints.TabIndex = 0;
            this.m_tabPageViewpoints.Text = "Perspectives";
            // 
            // m_tabPage2
            // 
            this.m_tabPage2.Controls.Add(this.m_groupBoxVariations);
            this.m_tabPage2.Location = new System.Drawing.Point(4, 25);
            this.m_tabPage2.Name = "tabPage2";
            this.m_tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPage2.Size = new System.Drawing.Size(601, 361);
            this.m_tabPage2.TabIndex = 1;
            this.m_tabPage2.Text = "Variations";
            this.m_tabPage2.UseVisualStyleBackColor = true;
            // 
            // PanoramaRenderingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(609, 820);
            this.Controls.Add(this.m_tabControlPanoramaMode);
            this.Controls.Add(this.m_groupBoxRenderer);
            this.Controls.Add(this.m_panelBottom);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "PanoramaRenderingForm";
            this.Text = "Panorama Rendering";
            this.m_groupBoxVariations.ResumeLayout(false);
            this.m_groupBoxViewpoints.ResumeLayout(false);
            this.m_tabPageViewpoints.ResumeLayout(false);
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelPreview.ResumeLayout(false);
            this.m_groupBoxRenderer.ResumeLayout(false);
            this.m_tabControlPanoramaMode.ResumeLayout(false);
            this.m_groupBoxRenderer.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private SeparatedGroupBox m_groupBoxVariations;
        private System.Windows.Forms.Panel m_panelBottom;
        private AdvancedButton m_buttonEnqueue;
        private AdvancedButton m_buttonGeneratePanoAndXML;
        private AdvancedButton m_buttonRenderingQueue;
        private AdvancedButton m_buttonRender;
        private AdvancedButton m_buttonCancel;
        internal System.Windows.Forms.ContextMenu m_contextMenuVariationsList;
        private System.Windows.Forms.MenuItem m_menuItemCheckAll;
        private System.Windows.Forms.MenuItem m_menuItemUncheckAll;
        private AdvancedCheckBox m_checkBoxDayNightVariations;
        private AdvancedCheckedListBox m_checkedListBoxVariations;
        private System.Windows.Forms.Panel m_panelVariationPreview;
        private System.Windows.Forms.Panel m_panelViewpointPreview;
        private AdvancedCheckBox m_checkBoxEnableVR;
        private SeparatedGroupBox m_groupBoxRenderer;
        private AdvancedProgressBar m_progressBar;
        private AdvancedButton m_buttonTune;
        private AdvancedComboBox m_comboBoxQuality;
        private AdvancedComboBox m_comboBoxResolution;
        private AdvancedComboBox m_comboBoxRenderMode;
        private AdvancedLabel m_labelResolutionAndQuality;
        private AdvancedLabel m_labelQuality;
        private AdvancedLabel m_labelResolution;
        private AdvancedRadioButton m_radioButtonTurboTuning;
        private AdvancedRadioButton m_radioButtonPhotoTuning;
        private AdvancedRadioButton m_radioButton3DPano;
        private AdvancedComboBox m_comboBoxFormat;
        private AdvancedLabel m_labelImageFormat;
        private CubicPanoramaViewer m_cubicPanoramaViewer;
        private ElementHost m_elementHostCubicPanoramaPreview;
        private AdvancedLabel m_labelClick;
        private System.Windows.Forms.Panel m_panelPreview;
        private AdvancedTextBox m_textBoxOutputPanoramaFilename;
        private AdvancedLabel m_labelRenderer;
        private AdvancedLabel m_labelMode;
        private AdvancedLabel m_labelOutputFilename;
        private AdvancedButton m_buttonBrowseOutputImage;
        private AdvancedCheckBox m_checkBoxStereoScopicModeOn;
        private SeparatedGroupBox m_groupBoxViewpoints;
        private AdvancedCheckedListBox m_checkedListBoxViewpoints;
        private AdvancedTabControl m_tabControlPanoramaMode;
        private AdvancedTabPage m_tabPageViewpoints;
        private AdvancedTabPage m_tabPage2;

        #endregion
    }
}
