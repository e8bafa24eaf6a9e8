/*
 * Holds the UI around aperture types and properties: a properties viewer, a value class for one
 * aperture type, and a borderless popup that lists types. The viewer fits a copy of the given
 * aperture to the plane and shape of the current aperture and opens the shared tool options dialog
 * on that copy. When the dialog reports a result, the viewer applies it to the model and adds it
 * to the recent apertures. The popup fills its list with the entries whose category suits the
 * requested door or window mode. A click on an entry constructs an aperture of that type, passes
 * it to ApertureCatalog.PlaceAperture and closes the popup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using App.Apertures;
using ApertureDialogs;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.LevelEditor;

namespace ApertureUi
{
    /// <summary>
    /// Implements the framework's properties viewer interface by routing editing through
    /// ViewInstances.ToolOptionsInstance.
    /// </summary>
    public class AperturePropertiesViewer2 : Priteza.Framework.Forms.IAperturePropertiesViewer
    {
        /// <summary>
        /// Works on the object returned by Copy, so the dialog edits that copy and not the
        /// argument; the result reaches the model only through ChangeWindowRecentEvent.
        /// </summary>
        public bool ShowProperties(Priteza.Datamodel.Architect.Apertures.Aperture aperture)
        {
            using (new WaitCursor())
            {
                // All later geometry and corner settings are written to this copy.
                Priteza.Datamodel.Architect.Apertures.Aperture copy = aperture.Copy();
                // The plane is anchored at the current aperture's base point and spanned by the
                // world X and Z axes, which gives a vertical plane for the copy.
                Plane plane = new Plane
                                  (
                                      Get.CurAperture.BasePlane.BasePoint,
                                      Vector3D.OrtX,
                                      Vector3D.OrtZ,
                                      true
                                  );
                // The shape is cloned so that the copy does not share the current aperture's Area
                // object.
                Area shape = Get.CurAperture.Shape.Clone();
                // Forces the copy onto the current aperture's position and outline before the
                // dialog reads it.
                copy.SetForcedParams(plane, shape);
                ((AbstractChild)copy).Update();
                // The current aperture is marked as changed in size and updated, and PerformUpdate
                // then processes the pending changes before the dialog opens.
                ChangeManager.Invalidate(Get.CurAperture, ChangeAspect.Size);
                ((AbstractChild)Get.CurAperture).Update();
                ChangeManager.PerformUpdate();


                // The corner flags are taken from the argument after the updates above, so the
                // copy shows the same corner settings as the aperture being edited.
                copy.EnabledLeftCorner = aperture.EnabledLeftCorner;
                copy.EnabledRightCorner = aperture.EnabledRightCorner;

                
                // Loads the copy into the shared tool options dialog with no orientation and with
                // the copy's own type.
                ViewInstances.ToolOptionsInstance.SetAperture(copy, Orientation2.None, copy.Type, false);
                // ChangeWindowRecentEvent is passed as the callback through which the dialog
                // reports its result.
                ViewInstances.ToolOptionsInstance.ShowDialog(ChangeWindowRecentEvent);


            }
            // Returns true in every case; the outcome of the dialog is handled in the callback,
            // not in this return value.
            return true;
        }

        /// <summary>
        /// Applies the aperture produced by the dialog to the model and then adds it to the recent
        /// apertures list.
        /// </summary>
        private static void ChangeWindowRecentEvent(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // Reads the result from the same shared dialog instance that ShowProperties
                // filled.
                Priteza.Datamodel.Architect.Apertures.Aperture newAperture = ViewInstances.ToolOptionsInstance.GetResultAperture();

                ApertureEditor2.ApplyAperture(newAperture);
                Get.DocumentManager.RecentApertures.AddToRecent(
                    newAperture);
            }
        }
    }

    /// <summary>
    /// Helper class descibing apertures type which can be placed in model
    /// </summary>
    public class ApertureTypeItem
    {
        /// <summary>
        /// Category decides in which popup mode this type appears, as tested in
        /// AreApertureCategoriesCompatible.
        /// </summary>
        private SelectionMode _category;
        private Priteza.Datamodel.Architect.Apertures.ApertureTypes _type;
        private string _name;
        private string _imageName;

        /// <summary>
        /// A plain holder of the name, type, category and bitmap path; no argument is validated.
        /// </summary>
        public ApertureTypeItem(string name, Priteza.Datamodel.Architect.Apertures.ApertureTypes type, SelectionMode category, string imageName)
        {
            _imageName = imageName;
            _category = category;
            _name = name;
            _type = type;
        }

        /// <summary>
        /// Gets or sets the apertures category
        /// </summary>
        public SelectionMode Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
            }
        }

        /// <summary>
        /// Gets or sets the aperture type
        /// </summary>
        public Priteza.Datamodel.Architect.Apertures.ApertureTypes ApertureType
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// Gets or sets the aperture name.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// The name of the image used for the aperture type.
        /// </summary>
        public string BitmapPath
        {
            get
            {
                return _imageName;
            }
            set
            {
                _imageName = value;
            }
        }
        /// <summary>
        /// The name of the icon used for the aperture type.
        /// </summary>
        public string IconPath
        {
            get
            {
                // Derives the icon path from the bitmap path, e.g. "Apertures\winSingle.bmp"
                // becomes "Apertures\winSingle.ico"; Replace changes every ".bmp" in the string,
                // and a null bitmap path throws here.
                return _imageName.Replace(".bmp", ".ico");
            }
        }
    }

    public partial class ApertureTypeSelectionForm : Form
    {
        /// <summary>
        /// The images in this list are matched to the list view items by index, so both are cleared
        /// and filled together in LoadControls.
        /// </summary>
        private readonly ImageList m_imageListApertures = new ImageList();

        private Priteza.Framework.Skin.Controls.ListViewEx m_listViewApertures;
        /// <summary>
        /// Filled by InitApertures and read through AvailableApertures when the list is built.
        /// </summary>
        private readonly List<ApertureTypeItem> m_toolbarApertures = new List<ApertureTypeItem>();

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The door or window mode passed to ShowAt, which decides which entries LoadControls
        /// keeps.
        /// </summary>
        private AlignmentMode _apertureCategory;

        public ApertureTypeSelectionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_listViewApertures = new Priteza.Framework.Skin.Controls.ListViewEx();
            this.SuspendLayout();
            // 
            // m_listViewApertures
            // 
            this.m_listViewApertures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewApertures.Location = new System.Drawing.Point(0, 0);
            this.m_listViewApertures.Name = "m_listViewApertures";
            this.m_listViewApertures.Size = new System.Drawing.Size(296, 275);
            this.m_listViewApertures.TabIndex = 0;
            this.m_listViewApertures.LostFocus += new System.EventHandler(this.OnLostFocus);

            this.m_listViewApertures.SelectedIndexChanged += new System.EventHandler(this.OnIndexChanged);
            // 
            // ApertureTypeSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(296, 290);
            this.ControlBox = false;
            this.Controls.Add(this.m_listViewApertures);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ApertureTypeSelectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ApertureTypeSelectionForm";
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Init apertures collection
        /// </summary>
        private void InitApertures()
        {
            // Each entry pairs a label and type with a category and a bitmap id that is looked up
            // in the skin manager.
            ApertureTypeItem apert = new ApertureTypeItem(LevelStrings.STANDARD_WINDOW, Priteza.Datamodel.Architect.Apertures.ApertureTypes.STANDARD_WINDOW, SelectionMode.WINDOWS, "Apertures\\winSingle.bmp");
            m_toolbarApertures.Add(apert);

            apert = new ApertureTypeItem(LevelStrings.DOUBLE_WINDOW, Priteza.Datamodel.Architect.Apertures.ApertureTypes.DOUBLE_WINDOW, SelectionMode.WINDOWS, "Apertures\\winDouble.bmp");
            m_toolbarApertures.Add(apert);

            apert = new ApertureTypeItem(LevelStrings.STANDARD_DOOR, Priteza.Datamodel.Architect.Apertures.ApertureTypes.STANDARD_DOOR, SelectionMode.DOORS, "Apertures\\doorSingle.bmp");
            m_toolbarApertures.Add(apert);

            apert = new ApertureTypeItem(LevelStrings.FRAMELESS_DOOR, Priteza.Datamodel.Architect.Apertures.ApertureTypes.FRAMELESS_DOOR, SelectionMode.DOORS, "Apertures\\doorSingle.bmp");
            m_toolbarApertures.Add(apert);

            // Entries with the _3D_ELEMENTS category are listed in window mode along with the
            // WINDOWS entries.
            apert = new ApertureTypeItem(LevelStrings.ROUND_WINDOW, Priteza.Datamodel.Architect.Apertures.ApertureTypes.ROUND_WINDOW, SelectionMode._3D_ELEMENTS, "Apertures\\winRound.bmp");
            m_toolbarApertures.Add(apert);

            apert = new ApertureTypeItem(LevelStrings.TOP_ROUNDED_WINDOW, Priteza.Datamodel.Architect.Apertures.ApertureTypes.TOP_ROUNDED_WINDOW, SelectionMode._3D_ELEMENTS, "Apertures\\winTopRounded.bmp");
            m_toolbarApertures.Add(apert);

            apert = new ApertureTypeItem(LevelStrings.TOP_ROUNDED_WINDOW_EX, Priteza.Datamodel.Architect.Apertures.ApertureTypes.TOP_ROUNDED_WINDOW_EX, SelectionMode._3D_ELEMENTS, "Apertures\\winTopRoundedDiv.bmp");
            m_toolbarApertures.Add(apert);

            apert = new ApertureTypeItem(LevelStrings.TOP_ROUNDED_DOUBLE_WINDOW, Priteza.Datamodel.Architect.Apertures.ApertureTypes.TOP_ROUNDED_DOUBLE_WINDOW, SelectionMode._3D_ELEMENTS, "Apertures\\winTopRoundedDouble.bmp");
            m_toolbarApertures.Add(apert);

            // A niche entry is added to the collection, but AreApertureCategoriesCompatible never
            // accepts the NICHES category.
            apert = new ApertureTypeItem(LevelStrings.NICHE, Priteza.Datamodel.Architect.Apertures.ApertureTypes.NICHE, SelectionMode.NICHES, "Apertures\\hollow.bmp");
            m_toolbarApertures.Add(apert);

            apert = new ApertureTypeItem(LevelStrings.TRIANGULAR_WINDOW, Priteza.Datamodel.Architect.Apertures.ApertureTypes.TRIANGULAR_WINDOW, SelectionMode.WINDOWS, "Apertures\\winTriangle.bmp");
            m_toolbarApertures.Add(apert);

            apert = new ApertureTypeItem(LevelStrings.TRIANGULAR_WINDOW_LEFT, Priteza.Datamodel.Architect.Apertures.ApertureTypes.TRIANGULAR_WINDOW_LEFT, SelectionMode.WINDOWS, "Apertures\\winTriangleLeft.bmp");
            m_toolbarApertures.Add(apert);

            apert = new ApertureTypeItem(LevelStrings.TRIANGULAR_WINDOW_RIGHT, Priteza.Datamodel.Architect.Apertures.ApertureTypes.TRIANGULAR_WINDOW_RIGHT, SelectionMode.WINDOWS, "Apertures\\winTriangleRight.bmp");
            m_toolbarApertures.Add(apert);

            apert = new ApertureTypeItem(LevelStrings.SEMICIRCLE_WINDOW, Priteza.Datamodel.Architect.Apertures.ApertureTypes.SEMICIRCLE_WINDOW, SelectionMode._3D_ELEMENTS, "Apertures\\winSemicircle.bmp");
            m_toolbarApertures.Add(apert);
        }

        /// <summary>
        /// Decides whether an entry of category type shows in popup mode cat; for example a
        /// ROUND_WINDOW entry (_3D_ELEMENTS) passes in WINDOWS mode and fails in DOORS mode.
        /// </summary>
        private static bool AreApertureCategoriesCompatible(AlignmentMode cat, SelectionMode type)
        {
            // Door mode accepts only door entries.
            if (cat == AlignmentMode.DOORS)
            {
                if (type == SelectionMode.DOORS)
                {
                    return true;
                }
            }
            else if (cat == AlignmentMode.WINDOWS)
            {
                // Window mode accepts both 3D-element and plain window entries.
                if (type == SelectionMode._3D_ELEMENTS)
                {
                    return true;
                }
                if (type == SelectionMode.WINDOWS)
                {
                    return true;
                }
            }
            // Any other mode, or any unmatched entry, is rejected.
            return false;
        }

        private System.Collections.Generic.List<ApertureTypeItem> AvailableApertures
        {
            get
            {
                return m_toolbarApertures;
            }
        }

        /// <summary>
        /// The popup closes once its list loses focus, so a click outside dismisses it.
        /// </summary>
        private void OnLostFocus(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fills and positions the popup, then shows it as a non-modal window.
        /// </summary>
        public void ShowAt(Point location, Size size, AlignmentMode category)
        {

            // The entries are built before LoadControls reads them through AvailableApertures.
            InitApertures();
            _apertureCategory = category;
            LoadControls();
            // The list gets focus before the popup is shown, which lets the LostFocus handler
            // close it when focus later moves away.
            m_listViewApertures.Focus();
            Location = location;
            Size = size;
            BringToFront();
            Show();

        }

        private AlignmentMode ApertureCategory
        {
            get
            {
                return _apertureCategory;
            }
        }

        /// <summary>
        /// Fills the list with the apertures of the category, each with its bitmap from the skin.
        /// </summary>
        private void LoadControls()
        {
            // Items and images are cleared together so the image indexes in LoadControls start
            // again from zero.
            m_listViewApertures.Items.Clear();
            m_imageListApertures.Images.Clear();
            m_listViewApertures.LargeImageList = m_imageListApertures;
            foreach (ApertureTypeItem item in AvailableApertures)
            {
                // Entries outside the current mode are skipped and get no image.
                if (!AreApertureCategoriesCompatible(ApertureCategory, item.Category))
                    continue;
                // The bitmap is fetched by its id from the skin manager, not read from disk here.
                m_imageListApertures.Images.Add(Get.SkinManager.GetImageById(item.BitmapPath));
                // The image index is Count - 1, which is the bitmap just added; the entry goes in
                // Tag so the selection handler can read it back.
                m_listViewApertures.Items.Add(new ListViewItem(item.Name, m_imageListApertures.Images.Count - 1) { Tag = item });
            }
        }

        /// <summary>
        /// The chosen type goes to the aperture tool and the popup closes.
        /// </summary>
        private void OnIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the selection is cleared, so only a single
            // selected item is handled.
            if (m_listViewApertures.SelectedItems.Count != 1)
                return;
            ApertureTypeItem item = (ApertureTypeItem)m_listViewApertures.SelectedItems[0].Tag;
            // Builds a fresh aperture of the chosen type with an empty string and a null Construct
            // argument, and starts placing it.
            ApertureCatalog.PlaceAperture(new Priteza.Datamodel.Architect.Apertures.ApertureConstructor(item.ApertureType, string.Empty).Construct(null));
            // The popup closes after every choice.
            Close();
        }
    }
}
