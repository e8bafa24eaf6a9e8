/*
 * Edits a window sill for one aperture and previews it in 3D. The constructor and InitForm build
 * the controls, the 3D viewer, the skin images and the lettered labels. OnLoad then picks the
 * aperture, which is a newly built one when ShowPreferences was used and the current aperture
 * otherwise. It takes the sill from that aperture or makes a default one, fills the controls while
 * inProcessExternal is set, and renders the preview. Each control handler writes into
 * m_resultWindowSill and calls Update3DView, which throws away the cached preview so the Object3D
 * getter rebuilds it. Hiding the dialog clears the aperture, the cache and SettingsMode, so every
 * showing starts over.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures;
using System.IO;
using Priteza.Framework;
using Priteza.Framework.Materials;
using Priteza.Framework.UI;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Forms;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Triangulation;
using Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Datamodel.Architect;
using static Priteza.Framework.Get;
using _3DObjectViewer;

namespace App.Apertures
{
    public partial class WindowSillDialog : StandardDialog, IWindowSillPropertiesViewer
    {
        /// <summary>
        /// Set while code itself is writing control values, so the ValueChanged and CheckedChanged
        /// handlers return early instead of writing back into the sill and rebuilding the preview
        /// on every step.
        /// </summary>
        private bool inProcessExternal;
        /// <summary>
        /// The sill being edited. SetResultWindowSill or InitDefaultWindowSill fills it, and
        /// GetResultWindowSill returns it.
        /// </summary>
        private WindowSillMural m_resultWindowSill;
        /// <summary>
        /// Cached preview built by the Object3D getter. Setting it to null forces a rebuild on the
        /// next read.
        /// </summary>
        private Object3D m_object3D;
        private readonly Size m_materialImageSize = new Size(100, 100);

        public WindowSillDialog()
        {
            InitComponent();

            SuspendLayout();
            BottomPanel.SuspendLayout();
            // Both buttons are designed outside any container and only get placed here, in the
            // base dialog's bottom panel. The order of the BringToFront calls decides where each
            // one docks among that panel's right-docked controls.
            BottomPanel.Controls.Add(m_buttonSetDefaultValues);
            BottomPanel.Controls.Add(m_buttonApplyToAll);
            m_buttonSetDefaultValues.BringToFront();
            m_buttonApplyToAll.BringToFront();
            BottomPanel.ResumeLayout(false);
            ResumeLayout(false);

            // The window depth box only shows Aperture.Depth and is never read back into the sill,
            // so the user cannot edit it.
            m_numericWindowDepth.Enabled = false;
            m_labelApertureDepth.Enabled = false;
        }

        // Properties
        private bool SettingsMode { get; set; }

        private double CutIntoLenght => PritezaSettings.CurrentUserSettings.WindowSillLengthCutIntoWall;

        private double Thickness => PritezaSettings.CurrentUserSettings.WindowSillThickness;

        private double LedgeFromWall => PritezaSettings.CurrentUserSettings.WindowSillLedgeFromWall;


        // Initialize
        protected override void InitForm()
        {
            base.InitForm();

            // Creates the 3D viewer that Update3DView draws into, so it has to run before the
            // first load.
            InitMeasurements();

            m_numericThickness2.Enabled = false;
            m_labelThickness2.Enabled = false;

            // The subscription makes InitSkin run again on each theme change, so cursors, the
            // schematic and the button icons follow the active skin.
            SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
            InitSkin();

            SetLocalizingStringDepth();
        }
        private void SetLocalizingStringDepth()
        {
            // The "(" check stops the letters from being added a second time. Each label becomes
            // its text with every colon removed, then a letter in brackets and a colon, e.g.
            // "Depth:" turns into "Depth (A):", so the labels match the letters on the schematic
            // image.
            if (!m_labelDepth.Text.Contains("("))
            {
                m_labelDepth.Text = m_labelDepth.Text.Replace(":", "") + " (A):";
                m_labelLedgeFromWall.Text = m_labelLedgeFromWall.Text.Replace(":", "") + " (B):";
                m_labelApertureDepth.Text = m_labelApertureDepth.Text.Replace(":", "") + " (C):";
                m_labelThickness.Text = m_labelThickness.Text.Replace(":", "") + " (D):";
                m_labelCutIntoWall.Text = m_labelCutIntoWall.Text.Replace(":", "") + " (E):";
            }
        }
        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        private void InitSkin()
        {
            m_pictureBoxMaterial.Cursor = SkinManager.GetCursorById("goInside.cur");
            m_pictureBoxSelectedBevel.Cursor = SkinManager.GetCursorById("goInside.cur");
            m_pictureBoxSchema.Image = SkinManager.GetImageById(@"Apertures\WindowSillSchematic.png");
            m_buttonSetDefaultValues.Icon = SkinManager.GetIconById(@"Main\retry_b.ico", 32);
            m_buttonApplyToAll.Icon = SkinManager.GetIconById(@"Main\apply_all_32.ico", 32);
        }

        public void InitMeasurements()
        {
            // The viewer fills m_panel3DView and takes its starting size from it, and every mouse
            // mode is turned on for navigation.
            var viewer3D = new Preview3DControl(true)
            {
                BackColor = Color.White,
                MinimumSize = new Size(900,900)

            };
            viewer3D.Dock = DockStyle.Fill;
            viewer3D.Location = new Point(0, 0);
            viewer3D.Margin = new Padding(0);
            viewer3D.Name = "m_viewer3D";
            viewer3D.SetMouseMode(MouseModes.All);
            viewer3D.Size = m_panel3DView.Size;
            viewer3D.TabIndex = 0;

            m_viewer3D = viewer3D;
            m_panel3DView.Controls.Add(m_viewer3D);
        }

        // Load
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Clearing these values makes the next showing rebuild the aperture, the preview and
            // the mode from scratch, and it makes Update3DView do nothing while the dialog is
            // hidden.
            if (!Visible)
            {
                m_object3D = null;
                Aperture = null;
                SettingsMode = false;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The order of these calls matters: the sill comes from the aperture, the controls
            // come from the sill, and the preview needs both.
            GetCurrentAperture();
            SetResultWindowSill();
            SetControls();
            Update3DView();
        }

        

        private Aperture Aperture { get; set; }

        private void GetCurrentAperture()
        {
            if (SettingsMode)
            {
                // In settings mode there is no real aperture, so a window-sill aperture is built
                // and placed on a plane made from the X and Z axes. That plane is moved back along
                // -Y by the depth plus half the frame thickness.
                var constructor = new ApertureConstructor(ApertureTypes.WindowSill, string.Empty);
                Aperture = constructor.Construct(null);
                Plane connector = new Plane(Point3D.Zero - (Aperture.Depth+Aperture.FrameThickness/2) * Vector3D.OrtY, Vector3D.OrtX, Vector3D.OrtZ, true);
                Aperture.SetForcedParams(connector, Aperture.Shape);
            }
            else
            {
                Aperture = CurAperture;
            }
        }

        public WindowSillMural GetResultWindowSill()
        {
            return m_resultWindowSill;
        }

        private void SetResultWindowSill()
        {
            // A sill already on the aperture is edited through the object returned by Copier.Copy.
            // Its connector is cleared and its global connector is moved to the origin with no Z
            // rotation, so the sill sits at the preview origin wherever it stands in the plan.
            WindowSillMural windowSill = ApertureEditor2.GetWindowSillMural(Aperture);

            if (windowSill != null)
            {
                m_resultWindowSill = (WindowSillMural)Copier.Copy(windowSill);
                m_resultWindowSill.Connector = null;
                m_resultWindowSill.GlobalConnector.Location = Point3D.Zero;
                m_resultWindowSill.GlobalConnector.RotationZ = 0;
            }
            else
                InitDefaultWindowSill();
        }

        // 3D View
        private Object3D Object3D
        {
            get
            {
                // Built only when needed and kept until Update3DView or OnVisibleChanged sets the
                // field back to null.
                if (m_object3D == null)
                    m_object3D = CreateObject3D();

                return m_object3D;
            }
        }


        private Object3D CreateObject3D()
        {
            Object3DGroup group = new Object3DGroup();
            // Clones of the aperture geometry and of any transformable parts are gathered so the
            // preview can move them without changing the aperture.
            group.Children.Add(Aperture.Object3D.Clone());

            if (Aperture is ISupportTransformableParts)
            {
                foreach (TransformableGeometry transformableGeometry in ((ISupportTransformableParts)Aperture).TransformableParts)
                {
                    group.Children.Add((Object3D)transformableGeometry.Geometry.Clone());
                }
            }

            Object3DGroup sillObjectGroup = new Object3DGroup();
            // This point is where the aperture starts along its base plane. Moving by its
            // negation, plus MountingHeight on Z, puts the aperture's lower start corner at the
            // origin. Turning about Z by the angle of OrtX then lines the wall up with the X axis.
            Point3D point = Aperture.BasePlane.BasePoint + Aperture.BasePlane.OrtX * Aperture.Distance;
            Matrix4D matrix4D = Matrix4D.BuildTranslation(-point.X, -point.Y, -point.Z - Aperture.MountingHeight);
            double rotationAngle = new Vector2D(Aperture.BasePlane.OrtX.X, Aperture.BasePlane.OrtX.Y).GetAngle(Vector2D.OrtX);
            // Each CompileTransform bakes the current Transform into the geometry before the next
            // one is set. This makes the translation happen before the rotation, so the rotation
            // turns about the new origin.
            group.Transform = matrix4D;
            group.CompileTransform();
            group.Transform = Matrix4D.BuildRotation(Vector3D.OrtZ, rotationAngle);
            group.CompileTransform();

            // The sill and wall are built from the same translation and angle, so they line up
            // with the aperture group added after them.
            AddSillObject(sillObjectGroup, matrix4D, rotationAngle);
            sillObjectGroup.Children.Add(group);
            return sillObjectGroup;
        }

        private void AddSillObject(Object3DGroup object3DGroup, Matrix4D matrix4D, double rotationAngle)
        {
            Object3DGroup windowSillObject3DGroup = new Object3DGroup();
            // Settings mode always uses the back half. Otherwise the front half is used when it
            // has a room and the back half when it does not.
            FaceCollection faces = SettingsMode
                ? Aperture.BackHalf.Faces
                : Aperture.FrontHalf?.Room != null 
                    ? Aperture.FrontHalf.Faces 
                    : Aperture.BackHalf.Faces;

            foreach (var face in faces)
            {
                // Curved faces are broken into flat strips by the CurvedSurface overload, and
                // plane faces become one triangulated mesh each. Normals are flipped only outside
                // settings mode, and only for reversed planes.
                if (face.Surface is CurvedSurface)
                {
                    var curvedSurface = (CurvedSurface)face.Surface;
                    var obj = CreateObject3D(curvedSurface);
                    if (obj != null)
                        windowSillObject3DGroup.Children.Add(obj);
                }
                else if (face.Surface is PlaneSurface)
                {
                    var plane = ((PlaneSurface) face.Surface).GlobalPlane;
                    windowSillObject3DGroup.Children.Add(CreateObject3D(plane,
                        face.Surface.MainRegion.Area,
                        !SettingsMode && plane.Reversed));
                }
            }

            windowSillObject3DGroup.CalculateBoundingBox();
            // The settings-mode aperture is built on a vertical plane, so its faces are first
            // turned -90° about X and then moved. A real aperture gets the same move and Z
            // rotation as its own geometry.
            if (SettingsMode)
            {
                windowSillObject3DGroup.Transform = Matrix4D.BuildRotation(Vector3D.OrtX, -Math.PI / 2);
                windowSillObject3DGroup.CompileTransform();
                windowSillObject3DGroup.Transform = matrix4D;
                windowSillObject3DGroup.CompileTransform();
            }
            else
            {
                windowSillObject3DGroup.Transform = matrix4D;
                windowSillObject3DGroup.CompileTransform();
                windowSillObject3DGroup.Transform = Matrix4D.BuildRotation(Vector3D.OrtZ, rotationAngle);
                windowSillObject3DGroup.CompileTransform();
            }

            object3DGroup.Children.Add(windowSillObject3DGroup);

            // add wall around the aperture
            
            var left = 500d;
            // Wall opening example: with CutIntoWidth 30, width is 530. The hole's corner is
            // shifted to x = 530 in 2D, and the wall plane starts at x = -530, so the hole edge
            // falls at x = 0 in 3D. The wall reaches 500 past the sill Width on both sides and 500
            // above and below the aperture.
            var width = m_resultWindowSill.CutIntoWidth + left;
            var offsetTop = 500d;

            var wall = new Area(new Rectangle2D(m_resultWindowSill.Width + 2 * left, Aperture.Height + 2 * offsetTop));
            var shapeBounds = Aperture.Shape.GetBounds();
            var apertureShape = Aperture.Shape.CreateTransformedArea(AffineTransform.GetTranslateInstance(-shapeBounds.X +
                width, -shapeBounds.Y + offsetTop));
            wall.Subtract(apertureShape);
            var frameHalfThickness = Aperture.FrameThickness / 2;
            // The wall sits at y = Depth + half the frame thickness, the same offset the
            // settings-mode aperture plane uses. Its normal is always inverted.
            var plane3 = new Plane(new Point3D(-width, Aperture.Depth + frameHalfThickness, -offsetTop), Vector3D.OrtX,
                Vector3D.OrtZ, true);
            object3DGroup.Children.Add(CreateObject3D(plane3, wall, true));
            object3DGroup.CalculateBoundingBox();
        }

        private Object3DGroup CreateObject3D(CurvedSurface surface)
        {
            // Returns null for a null surface, which the caller skips. A surface with no parts
            // gives an empty group.
            if (surface == null)
                return null;

            double dx = 0;
            Object3DGroup object3DGroup = new Object3DGroup();

            Rectangle2D bounds = surface.MainRegion.Area.GetBounds();
            // Each part covers a strip of the unrolled region that starts at dx and is RealLength
            // wide. For parts 200 and 300 long, the strips are [0,200] and [200,500], each clipped
            // to the main region. Empty strips are skipped, but dx still moves on.
            foreach (var curvedSurfacePart in surface.Parts)
            {
                Area area = new Area(dx, bounds.Y, curvedSurfacePart.RealLength, bounds.Height);
                area.Intersect(surface.MainRegion.Area);

                if (!area.IsEmpty())
                {
                    var plane = curvedSurfacePart.CalculatePlane(surface, dx);

                    // The part plane is computed in the construction's local space and moved into
                    // global space so it matches the plane faces.
                    plane.Transform(surface.Construction.GlobalMatrix);
                    object3DGroup.Children.Add(
                        CreateObject3D(plane, area, !SettingsMode && plane.Reversed));
                }

                dx += curvedSurfacePart.RealLength;
            }

            return object3DGroup;
        }

        private MaterialObejct3D CreateObject3D(Plane plane, Area area, bool inverseNormal)
        {
            IndexedTriangleCollection indexedTriangleCollection = 
                Triangulation.Triangulate(RingTools.ShapeToRings(area, BaseTool3D.DefaultFlatness));
            IndexedFaceSet indexedFaceSet;
            AffineTransform affine = new AffineTransform();
            Point3DFCollection vertexArray = new Point3DFCollection();
            Int32Collection indexArray = new Int32Collection();
            Vector3DFCollection vertexNormalArray = new Vector3DFCollection();
            Point2DFCollection point2DfCollection = new Point2DFCollection();
            // Swapping P2 and P3 reverses the winding order of each triangle. The normal below is
            // negated under the same flag, so both stay consistent.
            foreach (IndexedTriangle indexedTriangle in indexedTriangleCollection)
            {
                indexArray.Add(indexedTriangle.P1);
                if (inverseNormal)
                {
                    indexArray.Add(indexedTriangle.P3);
                    indexArray.Add(indexedTriangle.P2);
                }
                else
                {
                    indexArray.Add(indexedTriangle.P2);
                    indexArray.Add(indexedTriangle.P3);
                }
            }

            Vector3D ortY = (inverseNormal ? -1 : 1) * plane.Normal;

            foreach (Point2D point2d in indexedTriangleCollection.Points)
            {
                vertexArray.Add(new Point3DF(plane.TransformTo3D(point2d)));
                // Every vertex gets the same plane normal, which gives flat shading. Texture
                // coordinates are the 2D points passed through a default-constructed
                // AffineTransform.
                vertexNormalArray.Add(new Vector3DF(ortY));
                point2DfCollection.Add(new Point2DF(affine.Transform(point2d)));
            }

            indexedFaceSet = new IndexedFaceSet(vertexArray, indexArray, vertexNormalArray, point2DfCollection, true);
            return new MaterialObejct3D(
                Get.MaterialsManager.GetAssociativeMaterial(MaterialAssociation.TextureOnTwoSides),indexedFaceSet);
        }

        private bool ApplyBevelToCutIntoParts
        {
            get { return m_numericCutIntoLenght.Value > 0 && m_checkBoxApplyProfileToSideFaces.Checked; }
        }

        private void SetControls()
        {
            inProcessExternal = true;

            // The numeric names do not match the sill's properties one to one: the "thickness" box
            // shows sill Height, and the "depth" box shows sill Thickness.
            m_numericThickness.Value = (decimal)m_resultWindowSill.Height;
            m_numericDepth.Value = (decimal)m_resultWindowSill.Thickness;
            double apertureDepth = Aperture.Depth;
            m_numericWindowDepth.Value =  (decimal)apertureDepth;
            // The ledge is the sill's depth minus the aperture depth, e.g. 130 - 100 = 30.
            m_numericLedgeFromWall.Value = (decimal)(m_resultWindowSill.Thickness - apertureDepth);
            m_numericCutIntoLenght.Value = (decimal)m_resultWindowSill.CutIntoWidth;
            // Keeping the depth at or above the aperture depth keeps the ledge box, which starts
            // at zero, consistent when the two boxes update each other.
            m_numericDepth.Minimum = (decimal)apertureDepth;

            var material = m_resultWindowSill.Material;

            if (material != null)
            {
                m_pictureBoxMaterial.Image = CreateImage(material, m_materialImageSize);
            }

            SetBevelInfo(m_resultWindowSill.GetSideTopFaceBevel());

            inProcessExternal = false;
        }

        private Image CreateImage(Material material, Size size)
        {
            Image image;

            // A diffuse map with a stream is decoded and resized to size, and the decoded source
            // is disposed. Without one, a plain bitmap filled with the diffuse colour is returned.
            if (material.DiffuseMap != null)
            {
                var stream = material.DiffuseMap.GetStream();
                if (stream != null)
                {
                    using (var source = ImageUtil.GetImageFromEncodedStream(stream))
                    {
                        image = ImageUtil.ResizeImage(source, size, true);
                    }
                    return image;
                }
            }

            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);
                graphics.FillRectangle(new SolidBrush(material.Diffuse), rect);
            }
            return bitmap;
        }

        private void SetBevelInfo(FaceBevel faceBevel)
        {
            // No bevel leaves the height box empty and clears the image. When this runs from
            // OnChangeFaceBevel, the guard is off, so changed values here also reach their
            // handlers.
            if (faceBevel == null)
                m_numericBevelHeight.Empty = true;
            else
                m_numericBevelHeight.Value = (decimal)faceBevel.Height;

            m_pictureBoxSelectedBevel.Image = faceBevel == null ? null : LoadFaceBevelImage(faceBevel.Name);

            this.m_checkBoxApplyProfileToSideFaces.Checked = m_resultWindowSill.AllFacesBeveled;
        }
        public static Image LoadFaceBevelImage(string imageName)
        {
            Image image;
            // Loads FaceBevels\<name>.png from the skin. If loading throws any exception,
            // NothingFound.png is used instead.
            string path = Path.Combine("FaceBevels", imageName + ".png");
            try
            {
                image = SkinManager.GetImageById(path);
            }
            catch (Exception)
            {
                image = SkinManager.GetImageById("NothingFound.png");
            }

            return image;
        }

        private void SetBevelHeightMaximum(FaceBevel faceBevel)
        {
            // This sets the value, not the Maximum. The profile height is capped at the current
            // thickness, e.g. thickness 20 and profile 35 give 20. A NaN height falls back to the
            // thickness.
            var height = faceBevel.ProfileShape.GetBounds().Height;

            if(double.IsNaN(height))
                height = (double)m_numericThickness.Value;

            m_numericBevelHeight.Value = (decimal)Math.Min((double)m_numericThickness.Value,height);
        }

        private void m_pictureBoxMaterial_Click(object sender, EventArgs e)
        {
            // The browser calls OnChangeMaterial when it finishes. It opens on the current
            // material and the plastic category.
            CommonForms.MaterialLibraryBrowser.ShowDialog(OnChangeMaterial, m_resultWindowSill.Material,
                MaterialTypeManager.Instance.GetPlasticCategory());
        }

        private void OnChangeMaterial(object sender, EventArgs e)
        {
            var material = CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
            // A null result keeps the old material, but the preview is rebuilt anyway.
            if (material != null)
            {
                m_resultWindowSill.Material = material;
                m_pictureBoxMaterial.Image = CreateImage(m_resultWindowSill.Material, m_materialImageSize);
            }
            Update3DView();
        }

        private void m_pictureBoxSelectedBevel_Click(object sender, EventArgs e)
        {
            CommonForms.FaceBevelProfileViewer.ShowProfiles(OnChangeFaceBevel, m_resultWindowSill.GetSideTopFaceBevel());
        }

        private void OnChangeFaceBevel(object sender, EventArgs e)
        {
            var faceBevel = CommonForms.FaceBevelProfileViewer.SelectedFaceBevel;
            // A null bevel is passed on as well, and SetBevelInfo then shows an empty height and
            // no image.
            m_resultWindowSill.SetFacesBevel(faceBevel);

            if(faceBevel != null)
            {
                SetBevelHeightMaximum(faceBevel);
                // Reads the height that SetBevelHeightMaximum just set, so the sill gets the
                // capped value.
                m_resultWindowSill.SetFacesBevelHeight((double)m_numericBevelHeight.Value);
            }

            SetBevelInfo(faceBevel);
            Update3DView();
        }

        private void m_buttonApplyToAll_Click(object sender, EventArgs e)
        {
            // Sends the edited sill and the current ledge to ApertureEditor2. This dialog's own
            // sill and preview stay as they are.
            ApertureEditor2.SetWindowSillMuralParameters(m_resultWindowSill, (double)m_numericLedgeFromWall.Value);
        }

        private void m_numericThickness_ValueChanged(object sender, EventArgs e)
        {
            if (inProcessExternal)
                return;

            m_resultWindowSill.Height = (double)m_numericThickness.Value;
            // The bevel height can never be set above the sill thickness.
            m_numericBevelHeight.Maximum = m_numericThickness.Value;
            Update3DView();
        }

        private void m_numericThickness2_ValueChanged(object sender, EventArgs e)
        {
        }

        private void m_numericBevelHeight_ValueChanged(object sender, EventArgs e)
        {
            if (inProcessExternal)
                return;

            m_resultWindowSill.SetFacesBevelHeight((double)m_numericBevelHeight.Value);
            Update3DView();
        }

        private void m_numericLedgeFromWall_ValueChanged(object sender, EventArgs e)
        {
            if (inProcessExternal)
                return;

            // The guard stops the m_numericDepth change below from running
            // m_numericDepth_ValueChanged and writing back into this box.
            inProcessExternal = true;

            // Depth is the ledge plus the aperture depth, e.g. 30 + 100 = 130.
            double currentDepth = (double) m_numericLedgeFromWall.Value + Aperture.Depth;
            m_resultWindowSill.Thickness = currentDepth;
            m_numericDepth.Value = (decimal) currentDepth;
            // The faces are adjusted to the new sill depth while the aperture depth is kept. The
            // guard is cleared before the rebuild, so the next user edit is handled.
            m_resultWindowSill.EditFacesForDepth(Aperture.Depth);
            

            inProcessExternal = false;
            Update3DView();
        }

        private void m_numericDepth_ValueChanged(object sender, EventArgs e)
        {
            if (inProcessExternal)
                return;

            inProcessExternal = true;

            m_resultWindowSill.Thickness =(double) m_numericDepth.Value;
            // The inverse of the ledge handler: depth 150 with aperture depth 100 gives ledge 50.
            m_numericLedgeFromWall.Value = (decimal)(m_resultWindowSill.Thickness - Aperture.Depth);
            m_resultWindowSill.EditFacesForDepth(Aperture.Depth);

            inProcessExternal = false;
            Update3DView();
        }


        /// <summary>
        /// Created by InitMeasurements. Update3DView is the only code that gives it an object to
        /// show.
        /// </summary>
        private Preview3DControl m_viewer3D;

        /// <summary>
        /// An aperture without a sill gets a new one shaped by the user settings.
        /// </summary>
        private void InitDefaultWindowSill()
        {
            // Also used by the Reset button, where it replaces every edit made so far with a new
            // sill.
            m_resultWindowSill = ApertureCommands.ApertureUtilities.CreateWindowSill(Aperture.Width, Aperture.Depth);
        }

        /// <summary>
        /// The cached preview object is dropped and built again from the edited sill.
        /// </summary>
        private void Update3DView()
        {
            // Returns early before OnLoad sets the aperture and after a hide clears it.
            if (Aperture == null || m_resultWindowSill == null)
                return;

            m_object3D = null;
            m_viewer3D.SetDisplayObject(Object3D);
        }

        private void m_checkBoxApplyProfileToSideFaces_CheckedChanged(object sender, EventArgs e)
        {
            if (inProcessExternal)
                return;

            // Setting the bevel again makes the faces follow the new flag.
            m_resultWindowSill.AllFacesBeveled = m_checkBoxApplyProfileToSideFaces.Checked;
            m_resultWindowSill.SetFacesBevel(m_resultWindowSill.GetSideTopFaceBevel());
            Update3DView();
        }

        /// <summary>
        /// The cut-in also moves the wall opening in the preview, since AddSillObject shifts the
        /// hole by CutIntoWidth.
        /// </summary>
        private void m_numericCutIntoLenght_ValueChanged(object sender, EventArgs e)
        {
            if (inProcessExternal)
                return;

            m_resultWindowSill.CutIntoWidth = (double)m_numericCutIntoLenght.Value;
            // The cut-in decides which end faces keep the profile.
            m_resultWindowSill.SetFacesBevel(m_resultWindowSill.GetSideTopFaceBevel());
            Update3DView();
        }

        private void m_buttonSetDefaultValues_Click(object sender, EventArgs e)
        {
            // Replaces the sill, then refills the controls under the guard, then redraws the
            // preview.
            InitDefaultWindowSill();
            SetControls();
            Update3DView();
        }

        // Public
        public DialogResult ShowPreferences()
        {
            // Must be set before ShowDialog so OnLoad builds a standalone aperture.
            // OnVisibleChanged resets it when the dialog is hidden.
            SettingsMode = true;
            return ShowDialog();
        }
    }
}
