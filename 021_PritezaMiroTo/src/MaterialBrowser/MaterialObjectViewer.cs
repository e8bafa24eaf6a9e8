/*
 * Shows a preview of a material in a user control, either as a live 3D view or as an image built
 * up block by block by a background render. The five geometry buttons are kept so that exactly one
 * is checked, and the checked button decides both the preview shape and the camera distance. Show
 * is the main entry point: it creates the picture box and 3D viewer on first use, takes a clone of
 * shared, lazily loaded static geometry, assigns a copy of the material to it, and passes it to
 * the active mode. The same helpers also produce stand-alone avatar images through the in-process
 * image generator, the PhotoTuning render generator or V-Ray operations. Render events write into
 * one shared bitmap field, which the avatar methods also return.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;

using Priteza.Geom3D.Objects3d;

using Priteza.Framework;
using Priteza.Framework.Rendering;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using ObjectViewer;
using Priteza.Priteza_Modul.Windows.Forms._3DObjectViewer;

namespace Priteza.MiroTo.MaterialBrowser
{
    public partial class MaterialObjectViewer : UserControl
    {
        #region Fields

        /// <summary>
        /// Receives the image built by the render preview events; InitializePictureBox creates it
        /// on first Show.
        /// </summary>
        private System.Windows.Forms.PictureBox m_pictureBox = null;
        /// <summary>
        /// Bitmap the render preview events fill block by block; the avatar methods replace it and
        /// return it as their result.
        /// </summary>
        private Bitmap m_mentalrayRenderTempPic = null;

        /// <summary>The 3D preview, created with the picture box on first Show.</summary>
        private Object3DViewer Object3DViewer { get; set; }

        #endregion
        #region  Construction

        /// <summary>
        /// InitializeComponent must run first, because UpdateControlResoures sets icons on the
        /// buttons it creates.
        /// </summary>
        public MaterialObjectViewer()
        {
            InitializeComponent();
            // New controls start in the 3D mode; callers switch ViewerMode before calling Show.
            this.ViewerMode = ViewerModes._3D;
            UpdateControlResoures();
            // Reloads the button icons whenever the skin theme changes.
            Get.SkinManager.SkinThemeChanged += new EventHandler(SkinManager_SkinThemeChanged);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Show reads this on every call to choose between the 3D viewer and the render picture
        /// box.
        /// </summary>
        public ViewerModes ViewerMode { get; set; }

        /// <summary>
        /// The geometries are static, so every instance of the control shares them; each is loaded
        /// from its file on first request and cloned before use, so assigning a material never
        /// alters the cached copy.
        /// </summary>
        private static MaterialObejct3D SphereGeometry { get; set; }
        private static MaterialObejct3D BoxGeometry { get; set; }
        private static MaterialObejct3D CylinderGeometry { get; set; }
        private static MaterialObejct3D PriteZaBoxGeometry { get; set; }
        /// <summary>
        /// Backing field for CurrentMaterialObject; only Show sets it, and the button handlers
        /// re-show it.
        /// </summary>
        private MaterialObject m_CurrentMaterialObject;
        public MaterialObject CurrentMaterialObject
        {
            get
            {
                return m_CurrentMaterialObject;
            }
            private set
            {
                m_CurrentMaterialObject = value;
            }
        }

        /// <summary>
        /// Set by InitControlIfNeed so that the picture box and viewer are created only once unless
        /// forced.
        /// </summary>
        private bool IsInitialize { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Show calls this before anything else; with forceUpdate true, both steps run again and
        /// add another picture box and viewer to Controls.
        /// </summary>
        public void InitControlIfNeed(bool forceUpdate = false)
        {
            if (!forceUpdate && IsInitialize) return;

            // The picture box is added before the viewer, which then brings itself to the front,
            // so the 3D view starts out on top.
            IsInitialize = true;
            InitializePictureBox();
            InitializeObject3DViewer();
        }

        private void InitializeObject3DViewer()
        {
            // On the server application a dummy viewer is used in place of the real one; both are
            // then handled through the same interface and cast to Control.
            if (Framework.ProductVersionInfo.IsPriteZaServerApplication()) 
            {
                Object3DViewer = new Object3DViewerDummy();
                
            }
            else Object3DViewer = new Object3DViewer(true);
            // The viewer is added to Controls and filled in after the designer layout has run,
            // docking over the area left between the top panel and the progress bar.
            Controls.Add((Control)Object3DViewer);
            // Bring object3DViewer to front
            ((Control)Object3DViewer).BringToFront();

            ((Control)Object3DViewer).BackColor = ColorSchema.ObjectsPreviewBackColor;
            ((Control)Object3DViewer).Dock = DockStyle.Fill;
            Object3DViewer.BackgroundColor = Object3DViewerControl.BackgroundColors.TransparentObjectPreview;
            ((Control)Object3DViewer).Name = "m_object3DViewer";
            ((Control)Object3DViewer).TabIndex = 0;
            ((Control)Object3DViewer).BackColor = ColorSchema.ObjectsPreviewBackColor;
            // The viewer starts empty until Show passes it an object.
            Object3DViewer.SetObject(null);
            // Назначим переменную указывающую на 3D Viewer камеры. так как она не ссылочная она установится в позици.
            SetCameraParameters();

            // The top button panel takes the viewer's background colour so the two areas look like
            // one surface.
            m_panelTop.BackColor = ((Control)Object3DViewer).BackColor;
        }

        /// <summary>
        /// Fills the control and centres the rendered image instead of stretching it; the viewer
        /// covers it until the render mode brings it forward.
        /// </summary>
        private void InitializePictureBox()
        {
            m_pictureBox = new PictureBox();
            Controls.Add(m_pictureBox);
            m_pictureBox.Dock = DockStyle.Fill;
            m_pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pictureBox.Name = "m_pictureBox";
        }

        /// <summary>
        /// Raised by the skin manager; it reapplies icons and the progress bar colour for the new
        /// theme.
        /// </summary>
        void SkinManager_SkinThemeChanged(object sender, System.EventArgs e)
        {
            UpdateControlResoures();
        }

        /// <summary>
        /// Loads each geometry button's icon at size 24 from the skin and colours the render
        /// progress bar with the active control colour.
        /// </summary>
        private void UpdateControlResoures()
        {
            m_buttonBoxMode.Icon = Get.SkinManager.GetIconById(@"\MaterialEditor\Cube_32.ico", 24);
            m_buttonSphereMode.Icon = Get.SkinManager.GetIconById(@"\MaterialEditor\Sphere_32.ico", 24);
            m_buttonCylinderMode.Icon = Get.SkinManager.GetIconById(@"\MaterialEditor\Cylinder_32.ico", 24);
            m_buttonPlaneMode.Icon = Get.SkinManager.GetIconById(@"\MaterialEditor\Plane_32.ico", 24);
            m_buttonPriteZaBoxMode.Icon = Get.SkinManager.GetIconById(@"\MaterialEditor\PriteZaBox_32.ico", 24);
            m_progressBarMentalray.ProgressBarColor = ColorSchema.ActiveControlColor;
        }

        /// <summary>
        /// Places the camera for the current preview; the distance comes from the checked geometry
        /// button, so it must run after the buttons have been updated.
        /// </summary>
        void SetCameraParameters()
        {
            int offsetX = 0; // (Предполагается что по умолчанию смотрим на объект по оси z) сдвиг объекта относительно вызодного положения по оси X
            float offsetY = -0.57770395f; // Градусы поворота по горизонтали 
            float offsetZ = 0.34906584f;

            // The camera is reached only through the viewer, so the settings are reapplied after
            // each SetObject in Show.
            Object3DViewer.SetCameraLocation(offsetX, offsetY, GetCameraDistance()); // distance
            // Это параметры CameraViewer внутри Object3DViewer.
            if (Object3DViewer.Camera != null)
            {
                // Camera can be null, for example on the dummy viewer, in which case only the
                // location call takes effect.
                Object3DViewer.Camera.Offset = 0.002;
                Object3DViewer.Camera.AngleOfView = offsetZ;
            }
        }

        /// <summary>
        /// Each Initialize…Geometry method builds a path under the data folder and loads the mesh
        /// through CreateMaterialObject3D; a null result leaves the property null, so the next
        /// request tries the load again.
        /// </summary>
        private static void InitializeSphereGeometry()
        {
            string filePath = Get.PritezaSettings.PritezaDataPath + @"\3dengine\Sphere.obj";
            SphereGeometry = CreateMaterialObject3D(filePath);
        }

        private static void InitializeBoxGeometry()
        {
            string filePath = Get.PritezaSettings.PritezaDataPath + @"\3dengine\Box.obj";
            BoxGeometry = CreateMaterialObject3D(filePath);
        }

        private static void InitializeCylinderGeometry()
        {
            string filePath = Get.PritezaSettings.PritezaDataPath + @"\3dengine\cylinder.obj";
            CylinderGeometry = CreateMaterialObject3D(filePath);
        }

        private static void InitializePriteZaBoxGeometry()
        {
            string filePath = Get.PritezaSettings.PritezaDataPath + @"\3dengine\PritezaBox.obj";
            PriteZaBoxGeometry = CreateMaterialObject3D(filePath);
        }

        /// <summary>
        /// Imports a mesh file through the operation manager and returns its first material mesh,
        /// or null when the import holds none.
        /// </summary>
        private static MaterialObejct3D CreateMaterialObject3D(string filePath)
        {
            // Placeholder with a new material and an empty face set, returned when the import
            // operation is not registered or any exception is thrown.
            MaterialObejct3D res = new MaterialObejct3D(new Priteza.Datamodel.Materials.Material(), new IndexedFaceSet());
            try
            {
                string commandPath = @"void Irrlicht3DView::ImportObject3D(string)";
                if (!Get.OperationManager.Exist(commandPath))
                {
                    return res;
                }

                // The import result may be a single mesh or a nested group;
                // ConvertToMaterial3dObject reduces it to one mesh.
                Object3D obj = Get.OperationManager.Execute(commandPath, new object[] { filePath }) as Object3D;
                return ConvertToMaterial3dObject(obj);
            }
            catch (System.Exception)
            {
                return res;
            }
        }

        /// <summary>
        /// Builds the Plane preview: a flat mural sized to the diffuse image, with a region
        /// material covering every face, converted to a 3D object. It is rebuilt on every call and
        /// never cached.
        /// </summary>
        private static Object3D CreateMaterialObject3D(MaterialObject materialObject)
        {
            // Default size used when the material has no readable diffuse image.
            int width = 2000;
            int height = 2000;

            Mural standardMural = new StandardMural();
            var curImage = GetImage(materialObject);

            // For a 1024 x 512 diffuse image, the mural becomes 1024 wide and 512 high and the
            // texture size is the same, so the texture covers the face once; with no image, both
            // are 2000.
            if (curImage != null)
            {
                width = curImage.Width;
                height = curImage.Height;
            }

            standardMural.Width = width;
            standardMural.Height = height;
            standardMural.Thickness = 1;

            GroupObject geometryGroup = new GroupObject();

            geometryGroup.Add(standardMural);

            RegionMaterial curMaterial = new RegionMaterial();
            curMaterial.TextureSize = new SizeF(width, height);
            // Every face of the mural gets the same RegionMaterial, whose texture size matches the
            // mural.
            foreach (ConstructionFace face in standardMural.AllFaces)
            {
                Priteza.Framework.Materials.MaterialsHelper.SetSurfaceMaterial(face, curMaterial);
            }

            // The builder turns the group holding the mural into the 3D object that the preview
            // shows.
            Object3D curObj3D = Priteza.Wrapper3D.Object3DBuilder2.Instance.Build(geometryGroup);

            return curObj3D;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="materialObject"></param>
        /// <returns></returns>
        public static Image GetImage(MaterialObject materialObject)
        {
            // Result remains null when there is no diffuse map or when reading or decoding throws,
            // since the empty catch swallows every exception, including a null materialObject.
            Image selectedImage = null;
            try
            {

                if (materialObject.Material.DiffuseMap != null)
                {
                    Stream stream = materialObject.Material.DiffuseMap.GetStream();

                    Image curImageFromStream = null;

                    // DecodeStream returning null means the stream is used as it is; only a stream
                    // created by decoding is disposed here.
                    Stream curStream = ImageUtil.DecodeStream(stream);
                    bool isDecodedStream = curStream != null;
                    if (curStream == null) curStream = stream;
                    try
                    {
                        curImageFromStream = ImageUtil.ReadImageFromStream(curStream, true);
                    }
                    finally
                    {
                        if (isDecodedStream) curStream.Dispose();
                    }

                    selectedImage = curImageFromStream;
                }
            }
            catch { }
            return selectedImage;
        }

        /// <summary>
        /// Depth-first search for the first MaterialObejct3D: the object itself, else its children
        /// in order, going into subgroups. For a group holding an empty subgroup and then mesh A,
        /// the subgroup returns null, the loop continues and A is returned; an object that is
        /// neither type returns null.
        /// </summary>
        private static MaterialObejct3D ConvertToMaterial3dObject(Object3D obj)
        {
            MaterialObejct3D curMaterialObject3d = obj as MaterialObejct3D;
            if (curMaterialObject3d != null) return curMaterialObject3d;
            Object3DGroup curGroup = obj as Object3DGroup;
            if (curGroup == null) return null;

            foreach (Object3D child in curGroup.Children)
            {
                Object3DGroup childGroup = child as Object3DGroup;
                if (childGroup != null)
                {
                    MaterialObejct3D curMaterialObject = ConvertToMaterial3dObject(childGroup);
                    if (curMaterialObject == null) continue;
                    return curMaterialObject;
                }
                else
                {
                    MaterialObejct3D materialObejct3D = child as MaterialObejct3D;
                    if (materialObejct3D != null) return materialObejct3D;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the same tree and assigns one material instance to every MaterialObejct3D in it,
        /// so all parts of a grouped model share the material passed in.
        /// </summary>
        private static void SetMaterialToObject3DRecurcive(Object3D obj, Priteza.Datamodel.Materials.Material material)
        {
            MaterialObejct3D geom = obj as MaterialObejct3D;
            if (geom != null)
            {
                geom.Material = material;
                return;
            }

            Object3DGroup curGroup = obj as Object3DGroup;
            if (curGroup == null) return;

            foreach (Object3D child in curGroup.Children)
            {
                Object3DGroup childGroup = child as Object3DGroup;
                if (childGroup != null) SetMaterialToObject3DRecurcive(childGroup, material);

                // A child that is not a group is checked directly, while groups are handled by the
                // recursive call above.
                MaterialObejct3D materialObejct3D = child as MaterialObejct3D;
                if (materialObejct3D != null) materialObejct3D.Material = material;
            }
        }


        /// <summary>
        /// Возвращает объект 
        /// </summary>
        /// <returns></returns>
        private Object3D GetAppropriateObject()
        {
            // Buttons are tested in a fixed order, and with none checked the sphere is used; the
            // geometry is built from CurrentMaterialObject.
            if (m_buttonSphereMode.Checked) return GetAppropriateObject(MaterialObject.PreviewGeometryTypes.Sphere, CurrentMaterialObject);
            if (m_buttonBoxMode.Checked) return GetAppropriateObject(MaterialObject.PreviewGeometryTypes.Box, CurrentMaterialObject);
            if (m_buttonCylinderMode.Checked) return GetAppropriateObject(MaterialObject.PreviewGeometryTypes.Cylinder, CurrentMaterialObject);
            if (m_buttonPlaneMode.Checked) return GetAppropriateObject(MaterialObject.PreviewGeometryTypes.Plane, CurrentMaterialObject);
            if (m_buttonPriteZaBoxMode.Checked) return GetAppropriateObject(MaterialObject.PreviewGeometryTypes.PriteZaBox, CurrentMaterialObject);
            return GetAppropriateObject(MaterialObject.PreviewGeometryTypes.Sphere, CurrentMaterialObject);
        }

        /// <summary>
        /// Возвращает значения для переменной cameraDistance в зависимости от текцщего того какой объект для просмотра выбран
        /// </summary>
        /// <returns></returns>
        private float GetCameraDistance()
        {
            // For example, with the Box button checked the camera is placed at 750; with none
            // checked it falls back to the sphere value.
            if (m_buttonSphereMode.Checked) return 650;
            if (m_buttonBoxMode.Checked) return 750;
            if (m_buttonCylinderMode.Checked) return 700;
            if (m_buttonPlaneMode.Checked) return 750;
            if (m_buttonPriteZaBoxMode.Checked) return 565;
            return 650;
        }

        /// <summary>
        /// Возвращает объект в зависимости от типа для превью. Если для сложного объекта, он получается по умолчанию с Transform3D
        /// </summary>
        /// <param name="geometryType"></param>
        /// <param name="materialObject"></param>
        /// <returns></returns>
        private static Object3D GetAppropriateObject(MaterialObject.PreviewGeometryTypes geometryType, MaterialObject materialObject)
        {
            // Sphere, box, cylinder and PriteZaBox come from the shared static cache and must be
            // cloned by the caller; Plane is built fresh from the material. An unlisted type falls
            // back to the sphere.
            switch (geometryType)
            {
                case MaterialObject.PreviewGeometryTypes.Sphere:
                    if (SphereGeometry == null) InitializeSphereGeometry();
                    return SphereGeometry;
                case MaterialObject.PreviewGeometryTypes.Box:
                    if (BoxGeometry == null) InitializeBoxGeometry();
                    return BoxGeometry;
                case MaterialObject.PreviewGeometryTypes.Cylinder:
                    if (CylinderGeometry == null) InitializeCylinderGeometry();
                    return CylinderGeometry;
                case MaterialObject.PreviewGeometryTypes.Plane:
                    return CreateMaterialObject3D(materialObject);
                case MaterialObject.PreviewGeometryTypes.PriteZaBox: 
                    if (PriteZaBoxGeometry == null) InitializePriteZaBoxGeometry();
                    return PriteZaBoxGeometry;
            }

            if (SphereGeometry == null) InitializeSphereGeometry();
            return SphereGeometry;
        }

        /// <summary>
        /// Метод возвращает клонированный объект, либо созда
        /// </summary>
        /// <param name="materialObject"></param>
        /// <param name="needClone">Если флаг true то клонируется выбранный по умолчанию объект, в противном случае создается объект из модели</param>
        /// <returns></returns>
        private Object3D GetAppropriateObject(MaterialObject materialObject, bool needClone)
        {
            // Clones the chosen geometry and gives it its own copy of the material, so changes
            // made in the preview do not reach the material object.
            if (materialObject == null) return null;
            Object3D obj3d = null;
            try
            {
                // needClone true follows the button the user checked; false takes the geometry
                // type stored on the material and first moves the button selection to match it.
                if (needClone) obj3d = GetAppropriateObject().Clone();
                else
                {
                    CorrectGeometrySelectionRadioButtonsState(materialObject.PreviewGeometryType);
                    obj3d = GetAppropriateObject(materialObject.PreviewGeometryType, materialObject).Clone();
                }
            }
            catch (System.Exception) { }
            // Any failure in loading or cloning, including a null cached geometry, ends with a
            // null result, and Show then hands the viewer a null object.
            if (obj3d == null) return null;
            SetMaterialToObject3DRecurcive(obj3d, materialObject.Material.Copy());
         
            return obj3d;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="materialObject"></param>
        /// <param name="getSelectedGeometry">Определяет будет ли создан объект относительно с выбранными параметрами, 
        /// объект берется из модели либо будет использоваться</param>
        public void Show(MaterialObject materialObject, bool getSelectedGeometry = false)
        {
            // The controls must exist before either mode touches them.
            InitControlIfNeed();
            // A null material clears both the picture and the 3D view and leaves
            // CurrentMaterialObject unchanged.
            if (materialObject == null)
            {
                this.m_pictureBox.Image = null;
                Object3DViewer.SetObject(null);
                return;
            }
            CurrentMaterialObject = materialObject;
            // In render mode, any running render is stopped and its handlers removed before a new
            // one starts, so events from the old render stop reaching this control.
            if (ViewerMode == ViewerModes.Mentalray)
            {
                StopRenderMentalrayIfNeed();
                m_pictureBox.BringToFront();
                m_pictureBox.Visible = true;
                StartMentalrayRender(getSelectedGeometry);
            }
            // In 3D mode, the progress bar left from a render is hidden and the viewer is placed
            // above the picture box.
            if (ViewerMode == ViewerModes._3D)
            {
                m_progressBarMentalray.Visible = false;
                ((Control)Object3DViewer).BringToFront();
                Object3D object3D = GetAppropriateObject(materialObject, getSelectedGeometry);
                Object3DViewer.SetObject(object3D);
                SetCameraParameters();
            }
            return;
        }

        /// <summary>
        /// Sphere button handler. Like the other geometry handlers, it checks its own button and
        /// then re-shows the current material with getSelectedGeometry true, so that button decides
        /// the geometry.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            CorrectGeometrySelectionRadioButtonsState(MaterialObject.PreviewGeometryTypes.Sphere);
            using (new WaitCursor())
                Show(CurrentMaterialObject, true);
        }

        void m_buttonBoxMode_Click(object sender, EventArgs e)
        {
            CorrectGeometrySelectionRadioButtonsState(MaterialObject.PreviewGeometryTypes.Box);
            using (new WaitCursor())
                Show(CurrentMaterialObject, true);
        }

        void m_buttonCylinderMode_Click(object sender, EventArgs e)
        {
            CorrectGeometrySelectionRadioButtonsState(MaterialObject.PreviewGeometryTypes.Cylinder);
            using (new WaitCursor())
                Show(CurrentMaterialObject, true);
        }

        void m_buttonPriteZaBoxMode_Click(object sender, EventArgs e)
        {
            CorrectGeometrySelectionRadioButtonsState(MaterialObject.PreviewGeometryTypes.PriteZaBox);
            using (new WaitCursor())
                Show(CurrentMaterialObject, true);
        }

        void m_buttonPlaneMode_Click(object sender, EventArgs e)
        {
            CorrectGeometrySelectionRadioButtonsState(MaterialObject.PreviewGeometryTypes.Plane);
            using (new WaitCursor())
                Show(CurrentMaterialObject,true);
        }

        /// <summary>
        /// Unchecks all five buttons and then checks one, so exactly one is checked; an unlisted
        /// type checks the sphere.
        /// </summary>
        private void CorrectGeometrySelectionRadioButtonsState(MaterialObject.PreviewGeometryTypes type)
        {
            m_buttonSphereMode.Checked = false;
            m_buttonCylinderMode.Checked = false;
            m_buttonBoxMode.Checked = false;
            m_buttonPlaneMode.Checked = false;
            m_buttonPriteZaBoxMode.Checked = false;

            switch (type)
            {
                case MaterialObject.PreviewGeometryTypes.Sphere:
                    m_buttonSphereMode.Checked = true;
                    break;
                case MaterialObject.PreviewGeometryTypes.Box:
                    m_buttonBoxMode.Checked = true;
                    break;
                case MaterialObject.PreviewGeometryTypes.Cylinder:
                    this.m_buttonCylinderMode.Checked = true;
                    break;
                case MaterialObject.PreviewGeometryTypes.Plane:
                    m_buttonPlaneMode.Checked = true;
                    break;
                 case MaterialObject.PreviewGeometryTypes.PriteZaBox:
                    m_buttonPriteZaBoxMode.Checked = true;
                    break;
                default:
                    m_buttonSphereMode.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Starts a background render of the preview object at 500 x 500; the preview buffer has
        /// the same size, so each reported block falls inside it.
        /// </summary>
        public void StartMentalrayRender(bool getSelectedGeometry)
        {
            m_pictureBox.BringToFront();
            m_pictureBox.Visible = true;

            string filePaht = Get.PritezaSettings.TempPath + "\\tempPreview.png";
            Object3D obj = GetAppropriateObject(CurrentMaterialObject, getSelectedGeometry);
            // Handlers are removed before being added again, because removing a delegate that was
            // never added does nothing, which leaves at most one subscription each.
            PhotoTuningImageGenerator.Generator.Preview -= new EventHandler<ReportRenderingPrevewEventArgs>(Render_WaitForPreview);
            PhotoTuningImageGenerator.Generator.Progress -= new EventHandler<RenderTaskProgressChangedEventArgs>(Generator_Progress);
            PhotoTuningImageGenerator.Generator.Preview += new EventHandler<ReportRenderingPrevewEventArgs>(Render_WaitForPreview);
            PhotoTuningImageGenerator.Generator.Progress += new EventHandler<RenderTaskProgressChangedEventArgs>(Generator_Progress);
            m_mentalrayRenderTempPic = new Bitmap(500, 500);
            PhotoTuningImageGenerator.Generator.StartRenderInSeparateThread(obj, new System.Drawing.Size(500, 500), filePaht);
        }

        /// <summary>
        /// Stops the shared generator and removes this control's handlers; it does nothing when no
        /// generator exists.
        /// </summary>
        public void StopRenderMentalrayIfNeed()
        {
            if (PhotoTuningImageGenerator.Generator == null) return;
            PhotoTuningImageGenerator.Generator.StopRender();
            PhotoTuningImageGenerator.Generator.Preview -= new EventHandler<ReportRenderingPrevewEventArgs>(Render_WaitForPreview);
            PhotoTuningImageGenerator.Generator.Progress -= new EventHandler<RenderTaskProgressChangedEventArgs>(Generator_Progress);
        }


        /// <summary>
        /// Progress is scaled to a whole percentage, 0.42 becoming 42; values of zero or less are
        /// ignored, so the bar stays hidden until real progress arrives. BeginInvoke runs the
        /// update on the control's UI thread.
        /// </summary>
        void Generator_Progress(object sender, RenderTaskProgressChangedEventArgs e)
        {
            if (e.Progress > 0d)
            {
                this.m_progressBarMentalray.BeginInvoke((Action)(() =>
                {
                    m_progressBarMentalray.Visible = true;
                    m_progressBarMentalray.Value = (int)(e.Progress * 100);
                }));
            }
        }

        /// <summary>
        /// Copies each reported pixel block into the shared buffer, then gives the picture box a
        /// clone, so the buffer can keep receiving blocks while the shown image stays separate.
        /// </summary>
        void Render_WaitForPreview(object sender, ReportRenderingPrevewEventArgs e)
        {
            
            FastAccessBitmapWrapper curTemplateBitmap = new FastAccessBitmapWrapper(m_mentalrayRenderTempPic, false);

            curTemplateBitmap.SetPixelBlock(e.LocationX, e.LocationY, e.Width, e.Height, e.Data);
            curTemplateBitmap.Dispose();
            var curBitmap = (Bitmap)m_mentalrayRenderTempPic.Clone();
            m_pictureBox.BeginInvoke( (Action) (()=>
            {
              
                // The image being replaced is disposed on the UI thread before the new clone is
                // assigned, so only the latest clone is held.
                if (m_pictureBox.Image != null)
                    m_pictureBox.Image.Dispose();
                m_pictureBox.Image = curBitmap;
            }) );
        }

        /// <summary>
        /// Static avatar of 400 x 400. A Plane with a diffuse map returns the scaled texture image;
        /// any other case renders a clone with its own material copy, using per-type camera values.
        /// Box and textureless Plane share the final call.
        /// </summary>
        public static Image GenerateMaterialAvatar(MaterialObject materialObject, MaterialObject.PreviewGeometryTypes geometryType)
        {
            Size someSize = new Size(400, 400);

            if (geometryType == MaterialObject.PreviewGeometryTypes.Plane && materialObject.Material.DiffuseMap != null)
            {
                Image curImage = GetImage(materialObject);
                return ImageUtil.ScaleImage(curImage, someSize, false);
            }

            Object3D materialObject3D = GetAppropriateObject(geometryType, materialObject).Clone();
            SetMaterialToObject3DRecurcive(materialObject3D, materialObject.Material.Copy());
            if (geometryType == MaterialObject.PreviewGeometryTypes.Cylinder)
                return Priteza.Geom3D.Rendering.ImageGenerator.GenerateImageByZoom(materialObject3D, someSize, 0, -0.577704f, 770);
            if (geometryType == MaterialObject.PreviewGeometryTypes.Sphere)
                return Priteza.Geom3D.Rendering.ImageGenerator.GenerateImageByZoom(materialObject3D, someSize, 0, -0.577704f, 565);
            if (geometryType == MaterialObject.PreviewGeometryTypes.PriteZaBox)
                return Priteza.Geom3D.Rendering.ImageGenerator.GenerateImageByZoom(materialObject3D, someSize, 0, -0.577704f, 565);
            return Priteza.Geom3D.Rendering.ImageGenerator.GenerateImageByZoom(materialObject3D, someSize, 0, 0, 570);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="materialObject"></param>
        /// <param name="geometryType"></param>
        /// <returns></returns>
        public Image GeneratePTMaterialAvatar(MaterialObject materialObject, MaterialObject.PreviewGeometryTypes geometryType)
        {

            // Renders synchronously with StartRender; the preview handlers fill a 256 x 256 buffer
            // during the call and it is returned after they are detached. The material is assigned
            // directly, not copied, and the same handlers also update the picture box.
            Size someSize = new Size(256, 256);
            MaterialObejct3D materialObject3D = GetAppropriateObject(geometryType, materialObject).Clone() as MaterialObejct3D;
            materialObject3D.Material = materialObject.Material;

            PhotoTuningImageGenerator.Generator.Preview -= new EventHandler<ReportRenderingPrevewEventArgs>(Render_WaitForPreview);
            PhotoTuningImageGenerator.Generator.Progress -= new EventHandler<RenderTaskProgressChangedEventArgs>(Generator_Progress);
            PhotoTuningImageGenerator.Generator.Preview += new EventHandler<ReportRenderingPrevewEventArgs>(Render_WaitForPreview);
            PhotoTuningImageGenerator.Generator.Progress += new EventHandler<RenderTaskProgressChangedEventArgs>(Generator_Progress);
            m_mentalrayRenderTempPic = new Bitmap(256, 256);

            string filePaht = Get.PritezaSettings.TempPath + "\\tempPreview.png";
            PhotoTuningImageGenerator.Generator.StartRender(materialObject3D, someSize, filePaht);

            PhotoTuningImageGenerator.Generator.Preview -= new EventHandler<ReportRenderingPrevewEventArgs>(Render_WaitForPreview);
            PhotoTuningImageGenerator.Generator.Progress -= new EventHandler<RenderTaskProgressChangedEventArgs>(Generator_Progress);

            return m_mentalrayRenderTempPic;
        }

        /// <summary>
        /// Метод для генерации аватара материала в V-Ray Server
        /// </summary>
        /// <param name="materialObject"></param>
        /// <param name="geometryType"></param>
        /// <returns></returns>
        public Image GenerateVRayMaterialAvatar(MaterialObject materialObject, 
                                                MaterialObject.PreviewGeometryTypes geometryType)
        {
            // A new Guid in the file name gives each call its own output file, with the object ID
            // added after it.
            String filePath = Get.PritezaSettings.TempPath + "\\" + Guid.NewGuid().ToString() + "_" + materialObject.ObjectID.ToString() + ".png";
            // In Color assign mode the material's diffuse colour is overwritten on the passed
            // material itself before rendering.
            if (materialObject.AssignMode == MaterialObject.AssignModes.Color)
            {
                materialObject.Material.Diffuse = Color.FromArgb(255, 217, 222, 230);
            }
            bool alpha = true;

            Get.OperationManager.Execute("object VraySceneRenderer::GenerateSphereAndBoxMaterialPreview(Material, string, bool)",
                                          new Object[] { materialObject.Material, filePath, alpha });

            // The loaded file image becomes the result; if the operation produced no file, the
            // skin's NothingFound image is returned.
            if (File.Exists(filePath))
                m_mentalrayRenderTempPic = (Bitmap)Image.FromFile(filePath);
            else
                m_mentalrayRenderTempPic = (Bitmap)Get.SkinManager.GetImageById("NothingFound.png");

            return m_mentalrayRenderTempPic;
        }

        /// <summary>
        /// Метод для генерации аватара материала на фасаде для карты в V-Ray Server
        /// </summary>
        /// <param name="materialObject"></param>
        /// <param name="geometryType"></param>
        /// <returns></returns>
        public Image GenerateVRayBoxMaterialAvatar(MaterialObject materialObject, 
                                                   MaterialObject.PreviewGeometryTypes geometryType)
        {
            // The file name depends only on the object ID, so repeated calls for the same object
            // write to the same path.
            String filePath = Get.PritezaSettings.TempPath + "\\" + materialObject.ObjectID.ToString() + ".png";
            if (materialObject.AssignMode == MaterialObject.AssignModes.Color)
            {
                materialObject.Material.Diffuse = Color.FromArgb(255, 217, 222, 230);
            }
            bool alpha = true;


            Get.OperationManager.Execute("object VraySceneRenderer::GenerateBoxMaterialPreview(Material, string, bool)",
                                          new Object[] { materialObject.Material, filePath, alpha });

            // The file image is copied into a new Bitmap and disposed, so the result does not
            // depend on the file once it has been read.
            if (File.Exists(filePath))
                using (Image fileImage = Image.FromFile(filePath))
                    m_mentalrayRenderTempPic = new Bitmap(fileImage);
            else
                m_mentalrayRenderTempPic = (Bitmap)Get.SkinManager.GetImageById("NothingFound.png");

            return m_mentalrayRenderTempPic;
        }

        /// <summary>
        /// Also detaches this control's handlers from the shared static generator, so later render
        /// events are not sent to a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && PhotoTuningImageGenerator.Generator != null)
            {
                PhotoTuningImageGenerator.Generator.Preview -= new EventHandler<ReportRenderingPrevewEventArgs>(Render_WaitForPreview);
                PhotoTuningImageGenerator.Generator.Progress -= new EventHandler<RenderTaskProgressChangedEventArgs>(Generator_Progress);
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
