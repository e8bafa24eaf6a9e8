/*
 * Provides a panel for attaching, removing, positioning and configuring a light on one part of an
 * editable sanitary object, with a 3D preview of the part and a lamp model. The host calls
 * Initialize, then SetEditableObject, and after that changes the selection from the light list,
 * from SelectObjectPart or SelectObjectParts, or from a picked 3D object. Each of these sets
 * SelectedObjectPart, redraws the preview through RenderLight and refreshes which buttons and
 * groups are enabled. ActiveLight is derived from SelectedObjectPart's effect, so the location
 * spinners and the properties control edit that light object in place. Edits raise LightChanged
 * with the whole editable object, and picking an item in the list also raises
 * SelectedLightItemChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Loading;
using Priteza.ElneNo;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Sani;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.ObjectBuilder;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using ObjectViewer;
namespace SanitaryBrowser
{
	/// <summary>
	/// Summary description for LightEditorControl.
	/// </summary>
	public partial class LightEditorControl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Created by RecreateViewer rather than by the designer, so Initialize must run before
        /// SetEditableObject or any selection call, because those reach UpdateObjectViewer or
        /// ShowObject3D, which use this field.
        /// </summary>
        private Object3DViewerControl m_objectViewer;
        #region designer components
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelTop;
        private System.Windows.Forms.Panel m_panelButtons;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonRemoveLight;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAddLight;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownMoveOnX;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelLocationOnZ;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownMoveOnZ;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelLocationOnY;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownMoveOnY;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelLocationOnX;
        private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxLocation;
        private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxLightList;
        private Priteza.Framework.Skin.Controls.ListViewEx m_listViewLights;
        private System.Windows.Forms.Panel m_panelMain;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelInfo;
        private LightPropertiesControl m_lightPropertiesControl;
        private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxProperties;
        private System.Windows.Forms.Splitter m_splitterTop;
		#endregion
        /// <summary>
        /// Holds a single icon at index 0, shared as both the small and the large image list of the
        /// light list; every list item points at that index.
        /// </summary>
        private ImageList m_imageListLights = new ImageList();

		#region constructor and destructor
		public LightEditorControl()
		{
			InitializeComponent();

            m_imageListLights.ColorDepth = ColorDepth.Depth32Bit;
            // Icons are 24x24 scaled for the screen DPI, with 32-bit depth so their alpha is kept.
            m_imageListLights.ImageSize = DpiCompensateHelper.CompensateDpi( new Size( 24, 24 ) );
            m_imageListLights.TransparentColor = Color.Transparent;
			// A failure while loading icons is reported instead of aborting construction, so the
			// event wiring below still runs.
			try
			{
				RecreateImages();
			}
			catch (Exception ex)
			{
				ErrorManager.Report( "LightEditorControl::Constructor", "", ex, "", true );
			}

            m_lightPropertiesControl.LightObjectChanged += new LightPropertiesControl.LightObjectChangedHandler( m_lightPropertiesControl_LightObjectChanged );
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += new EventHandler( m_skinManager_SkinThemeChanged );
		}
		#endregion

        #region properties
		/// <summary>
		/// Set by SetEditableObject and nulled by Clear; RecreateLightList, SelectPartFromGeometry
		/// and the add and remove paths dereference it without checking.
		/// </summary>
		private EditableSaniObject EditableSaniObject { get; set; }
        /// <summary>
        /// Central selection state; it may be any part, with or without an effect, and
        /// UpdateButtonStates and RenderLight both read it.
        /// </summary>
        private ObjectPart SelectedObjectPart { get; set; }

        /// <summary>
        /// Null when no part is selected, when the part has no effect, or when the effect is not a
        /// SaniLightEffect; the spinner handlers rely on this null as their guard.
        /// </summary>
        private Priteza.Datamodel.Architect.Lights.ObjectLight ActiveLight
        {
            get
            {
                if( SelectedObjectPart == null )
                    return null;

                if( SelectedObjectPart.SaniEffect == null )
                    return null;

                SaniLightEffect effect = SelectedObjectPart.SaniEffect as SaniLightEffect;
                if( effect == null )
                    return null;

                return effect.ObjectLight;
            }
        }

        /// <summary>
        /// Lamp templates loaded once by LoadGeometry; RenderLight clones them before scaling and
        /// moving, so the templates themselves are not changed per render.
        /// </summary>
        private Priteza.Geom3D.Objects3d.Object3D PointLampGeometry { get; set; }
        private Priteza.Geom3D.Objects3d.Object3D SpotLampGeometry { get; set; }

        #endregion

        #region Events

        public event LightChangedHandler LightChanged;
        public event SelectedLightItemChangedHandler SelectedLightItemChanged;
        #endregion

        #region Public methods

        /// <summary>
        /// The viewer has to exist before anything is shown, and the lamp templates must be loaded
        /// before RenderLight clones them.
        /// </summary>
        public void Initialize()
        {
            RecreateViewer();

            LoadGeometry();
        }

        private void LoadGeometry()
        {
            // If a file fails to load, LoadObject3D reports it and hands back a fallback object,
            // so these properties are never left null by a load error.
            PointLampGeometry = LoadObject3D( PritezaSettings.PritezaDataPath + "\\3dengine\\PointLight.WRL" );
            SpotLampGeometry = LoadObject3D( PritezaSettings.PritezaDataPath + "\\3dengine\\SpotLight.WRL" );
        }

        public void SetEditableObject( EditableSaniObject saniObject )
        {
            // Resets the previous part's spinners, properties and preview before the new object is
            // bound.
            Clear();

            EditableSaniObject = saniObject;
            UpdateObjectViewer();
            RecreateLightList();
            UpdateButtonStates();
        }

        public void Clear()
        {
            ClearPartControls();

            EditableSaniObject = null;
        }
        #endregion

        #region Private methods
        private void ClearPartControls()
        {
            // The part is cleared before the spinners are zeroed, so their ValueChanged handlers
            // see ActiveLight as null and do not move the previous light to the origin.
            SelectedObjectPart = null;

            m_numericUpDownMoveOnX.Value = 0;
            m_numericUpDownMoveOnY.Value = 0;
            m_numericUpDownMoveOnZ.Value = 0;

            m_lightPropertiesControl.ClearControls();
            ShowObject3D( null );
        }

        private Priteza.Geom3D.Objects3d.Object3D LoadObject3D( string Path )
        {
            // Starts as an empty group so that a failing Load still returns a non-null object; if
            // the failure comes after Load succeeded, the partly transformed loaded model is
            // returned instead.
            Priteza.Geom3D.Objects3d.Object3D resultObject = new Object3DGroup();

            try
            {
                resultObject = GeometryLoader.Load( Path );
                // Shrinks the loaded model by a factor of 1000 on every axis before it is centred.
                double scale = 0.001;
                resultObject.Scale( scale, scale, scale );
                resultObject.CenterObjectXYAxis();
                resultObject.CompileTransform();
                BoundingBox mybb = resultObject.CalculateBoundingBox();

                // Shifts the model down by half its height along Z; for example a model 40 units
                // tall after scaling is moved by (0, 0, -20).
                Matrix4D move = new Matrix4D();
                move.Translate( 0, 0, mybb.SizeZ / 2 * -1 );

                resultObject.Transform = move;
                resultObject.CompileTransform();

                return resultObject;

            }
            catch( Exception ex )
            {
                ErrorManager.Report( "LightEditorControl::LoadGeometry", ex );
            }

            return resultObject;
        }

        private void RecreateViewer()
        {
            // Docked to fill the top panel above the splitter, where the designer only placed the
            // info label.
            m_objectViewer = new Object3DViewerControl( true );
            m_panelTop.Controls.Add( m_objectViewer );
            m_objectViewer.Dock = DockStyle.Fill;
        }

        private void UpdateObjectViewer()
        {
            // The background follows the skin colour schema, and the camera is reset to fixed
            // parameters each time a new object is bound.
            m_objectViewer.BackColor = ColorSchema.Object3DViewerBackgroundColor;
            ( (IObject3DViewer)m_objectViewer ).Reset( 0.3926991f, -0.3926991f, 650f );
        }

        private void ShowObject3D( Object3D objectToDisplay )
        {
            // The hint label shows only while the viewer is empty and takes the viewer's colour so
            // it blends into it.
            m_labelInfo.Visible = objectToDisplay == null;
            m_labelInfo.BackColor = ColorSchema.Object3DViewerBackgroundColor;
            ( (IObject3DViewer)m_objectViewer ).ShowObject( objectToDisplay );
        }

        /// <summary>
        /// Rebuilds the whole preview on every call: a group holding a copy of the part geometry
        /// plus, when ActiveLight exists, a half-scale lamp model placed at the light's location;
        /// with no selected part the viewer is emptied.
        /// </summary>
        private void RenderLight()
        {
            if( SelectedObjectPart == null )
            {
                ShowObject3D( null );
                return;
            }
            Object3DGroup object3D = new Object3DGroup();

            //adding part object
            Object3D o3D = SanitaryBuilder.Instance.BuildGeometry( SelectedObjectPart );
            object3D.Children.Add( o3D.Clone() );

            //lets add a light
            if( ActiveLight != null )
            {
                Object3D ligthObject = null;
                // Only Spot uses the spot lamp model; Sphere, Geometry, Rectangular and any other
                // type are drawn with the point lamp.
                if( ActiveLight.PrimitiveType == PrimitiveType.Spot )
                {
                    ligthObject = SpotLampGeometry.Clone();
                    // This halving applies on top of the 0.001 scale already applied when the
                    // template was loaded.
                    ligthObject.Scale( 0.5, 0.5, 0.5 );
                }
                else
                {
                    ligthObject = PointLampGeometry.Clone();
                    ligthObject.Scale( 0.5, 0.5, 0.5 );
                }
                // The lamp is placed at the light's own coordinates; a light at (100, 0, 250) is
                // drawn at that point in the part's space.
                Matrix4D transforms = new Matrix4D();
                transforms.Translate( ActiveLight.Location.X, ActiveLight.Location.Y, ActiveLight.Location.Z );
                ligthObject.Transform = transforms;
                ligthObject.CompileTransform();

                //adding light to the viewer
                object3D.Children.Add( ligthObject );
            }
            ShowObject3D( object3D );
        }

        /// <summary>
        /// Copies the light's coordinates into the three spinners and passes the light to the
        /// properties control, which raises LightObjectChanged when the user edits it.
        /// </summary>
        private void InitializeTransforms( ObjectLight objectLight )
        {
            m_numericUpDownMoveOnX.SetValue( objectLight.Location.X );
            m_numericUpDownMoveOnY.SetValue( objectLight.Location.Y );
            m_numericUpDownMoveOnZ.SetValue( objectLight.Location.Z );

            m_lightPropertiesControl.DisplayLight( objectLight );
        }

        #endregion

        #region control events
        private void RecreateLightList()
        {
            // Rebuilds the list from scratch, so items always match the parts that currently carry
            // a light effect.
            m_listViewLights.Items.Clear();

            m_listViewLights.View = View.LargeIcon;

            //copy images to list
            m_listViewLights.SmallImageList = m_imageListLights;

            //copy images to list
            m_listViewLights.LargeImageList = m_imageListLights;
            
            foreach( ObjectPart objPart in EditableSaniObject.ObjectParts )
            {
                if( ( objPart.SaniEffect != null ) &&
                  ( objPart.SaniEffect.EffectType == SaniEffectTypes.Light ) )
                {
                    // The cast relies on an effect of type Light being a SaniLightEffect.
                    var lightType = ( objPart.SaniEffect as SaniLightEffect ).ObjectLight.PrimitiveType;
                    // The enum name is the fallback label for primitive types that have no
                    // resource string below.
                    string lightName = lightType.ToString();
                    if( lightType == PrimitiveType.Sphere )
                    {
                        lightName = DrametroResourceStrings.POINT_LIGHT;
                    }
                    else if( lightType == PrimitiveType.Spot )
                    {
                        lightName = DrametroResourceStrings.SPOT_LIGHT;
                    }
                    else if( lightType == PrimitiveType.Geometry )
                    {
                        lightName = DrametroResourceStrings.GEOMETRY_LIGHT;
                    }
                    else if( lightType == PrimitiveType.Rectangular )
                    {
                        lightName = DrametroResourceStrings.RECTANGULAR;
                    }

                    ListViewItem NewItem = new ListViewItem( lightName );
                    // The Tag carries the ObjectPart back to the selection handler.
                    NewItem.Tag = objPart;
                    NewItem.ImageIndex = 0;
                    m_listViewLights.Items.Add( NewItem );
                }
            }

            // Icon spacing is reapplied after each rebuild, and also on every paint.
            UpdateIconSpacing();
        }

        /// <summary>
        /// Parts are compared by ObjectPartID, not by reference. Items before the match are
        /// deselected and the loop stops at the match; if no item matches, for example a part with
        /// no light, every item ends up deselected.
        /// </summary>
        private void SelectImageInList( ObjectPart objectPart )
        {
            foreach( ListViewItem item in m_listViewLights.Items )
            {
                if( ( item.Tag as ObjectPart ).ObjectPartID == objectPart.ObjectPartID )
                {
                    item.Selected = true;
                    break;
                }
                else
                {
                    item.Selected = false;
                }
            }
        }

        /// <summary>
        /// Select part by object in the viewer
        /// </summary>
        /// <param name="pickedObject3D"></param>
        public void SelectPartFromGeometry( Object3D pickedObject3D )
        {
            // Only the first part mapped from the picked object is selected; a null or empty
            // result leaves the selection unchanged.
            List<ObjectPart> Parts = EditableSaniObject.GetOpjectPartsFromObject3D( pickedObject3D );
            if( Parts == null || Parts.Count == 0 )
            {
                return;
            }

            SelectObjectPart( Parts[0] );
        }

        /// <summary>
        /// Select part by object part
        /// </summary>
        /// <param name="firstPart"></param>
        public void SelectObjectPart( ObjectPart firstPart )
        {
            // Changing an item's selection here can raise the list's SelectedIndexChanged handler,
            // which also sets the part and renders; the assignment that follows makes the passed
            // part the final selection even when it has no list item.
            SelectImageInList( firstPart );
            SelectedObjectPart = firstPart;
            RenderLight();
            UpdateButtonStates();
        }

        public void SelectObjectParts( List<ObjectPart> firstPart )
        {
            // An empty list is ignored, and only the first part is used.
            if( firstPart.Count > 0 )
            {
                SelectImageInList( firstPart[0] );

                SelectedObjectPart = firstPart[0];
                RenderLight();
                UpdateButtonStates();
            }
        }

        /// <summary>
        /// Listeners always receive the whole editable object, not the single light that changed.
        /// </summary>
        private void FireOnLightChanged()
        {
            if( LightChanged != null )
            {
                LightChanged( EditableSaniObject );
            }
        }

        /// <summary>
        /// The list must be rebuilt before SelectImageInList, because the new light's item exists
        /// only after the rebuild.
        /// </summary>
        private void buttonAddLight_Click( object sender, EventArgs e )
        {
            AddNewLight();
            RecreateLightList();
            SelectImageInList( SelectedObjectPart );
            UpdateButtonStates();

            FireOnLightChanged();
        }

        /// <summary>
        /// The part stays selected, so the preview shows the bare part and Add becomes enabled
        /// again.
        /// </summary>
        private void buttonRemoveLight_Click( object sender, EventArgs e )
        {
            RemoveActiveLight();
            RecreateLightList();
            UpdateButtonStates();
            RenderLight();

            FireOnLightChanged();
        }

        private void RemoveActiveLight()
        {
            // The effect is kept in the object's RemovedSaniEffects before it is detached from the
            // part. The Remove button is enabled only while the selected part has an effect.
            EditableSaniObject.RemovedSaniEffects.Add( SelectedObjectPart.SaniEffect );
            SelectedObjectPart.SaniEffect = null;
        }

        private void AddNewLight()
        {
            // Add is enabled only when a part is selected that has no effect, so objectPart is
            // non-null here and no existing effect is overwritten.
            ObjectPart objectPart = SelectedObjectPart;

            SaniLightEffect lightEffect = new SaniLightEffect( 0, "Untitled light", new ObjectLight() );
            lightEffect.ObjectLight.IsEnabled = true;
            // The box is taken with an identity transform, so the centre is in the geometry's own
            // coordinates; a box from (0,0,0) to (600,400,200) places the light at (300,200,100).
            Point3D pickPoint = objectPart.SaniGeometry.Geometry.GetBoundingBox( IdentityTransform.Instance ).CenterPoint; 
            lightEffect.ObjectLight.Location = pickPoint;

            objectPart.SaniEffect = lightEffect;
        }

        /// <summary>
        /// Spacing is reapplied on each paint.
        /// </summary>
        protected override void OnPaint( PaintEventArgs e )
        {
            base.OnPaint( e );

            UpdateIconSpacing();
        }

        public void UpdateIconSpacing()
        {
            // The same DPI-scaled value of 22 is used for both the horizontal and the vertical
            // spacing.
            int space = DpiCompensateHelper.CompensateDpi( 22 );
            m_listViewLights.SetIconSpacing( space, space);
        }

        /// <summary>
        /// Three states. No part: everything is off. A part without an effect: only Add is on. A
        /// part with any effect: Remove, Location and Properties are on and Add is off.
        /// </summary>
        public void UpdateButtonStates()
        {
            if( SelectedObjectPart == null )
            {
                m_buttonAddLight.Enabled = false;
                m_buttonRemoveLight.Enabled = false;
                m_groupBoxLocation.Enabled = false;
                m_groupBoxProperties.Enabled = false;
            }
            else
            {
                if( SelectedObjectPart.SaniEffect == null )
                {
                    m_buttonAddLight.Enabled = true;
                    m_buttonRemoveLight.Enabled = false;
                    m_groupBoxLocation.Enabled = false;
                    m_groupBoxProperties.Enabled = false;
                }
                else
                {
                    m_buttonRemoveLight.Enabled = true;
                    m_groupBoxLocation.Enabled = true;
                    m_groupBoxProperties.Enabled = true;
                    m_buttonAddLight.Enabled = false;
                }
            }
        }

        private void m_listViewLights_SelectedIndexChanged( object sender, EventArgs e )
        {
            // An empty selection clears the controls, empties the preview and disables the
            // buttons; SelectedLightItemChanged is not raised in this case.
            if( m_listViewLights.SelectedItems.Count == 0 )
            {
                ClearPartControls();
                RenderLight();
                UpdateButtonStates();

                return;
            }

            // Every item holds a part with a light effect, since RecreateLightList only lists
            // those, so the cast on the next lines has a light to read.
            ObjectPart selectedPart = m_listViewLights.SelectedItems[0].Tag as ObjectPart;
            SelectedObjectPart = selectedPart;

            // The part is already set, so if filling the spinners raises their handlers, they
            // write to this light and not to the one selected before.
            InitializeTransforms( ( selectedPart.SaniEffect as SaniLightEffect ).ObjectLight );
            UpdateButtonStates();
            RenderLight();

            // Raised only when the selection comes from the list, not from SelectObjectPart or
            // SelectObjectParts.
            if( SelectedLightItemChanged != null )
            {
                SelectedLightItemChanged( selectedPart );
            }
        }

        private void m_lightPropertiesControl_LightObjectChanged( ObjectLight lightObject )
        {
            // Relabels the selected item when its type changes to Sphere, Spot or Geometry; other
            // types keep their current text.
            if( m_listViewLights.SelectedItems.Count > 0 )
            {
                if( lightObject.PrimitiveType == PrimitiveType.Sphere )
                {
                    m_listViewLights.SelectedItems[0].Text = DrametroResourceStrings.POINT_LIGHT;
                }
                else if( lightObject.PrimitiveType == PrimitiveType.Spot )
                {
                    m_listViewLights.SelectedItems[0].Text = DrametroResourceStrings.SPOT_LIGHT;
                }
                else if( lightObject.PrimitiveType == PrimitiveType.Geometry )
                {
                    m_listViewLights.SelectedItems[0].Text = DrametroResourceStrings.GEOMETRY_LIGHT;
                }
            }
            // Listeners are notified and the preview is redrawn even when no list item is
            // selected.
            FireOnLightChanged();
            RenderLight();
        }

        /// <summary>
        /// Runs at construction and on every theme change. Replacing index 0 instead of adding
        /// again keeps exactly one image, so the items' ImageIndex of 0 stays valid.
        /// </summary>
        private void RecreateImages()
        {
            m_buttonRemoveLight.Icon = Priteza.Framework.Get.SkinManager.GetIconById( "Main\\Delete.ico", 24 );
            m_buttonAddLight.Icon = Priteza.Framework.Get.SkinManager.GetIconById( "Main\\AddItem24.ico", 24 );
            if( m_imageListLights.Images.Count == 0 )
            {
                m_imageListLights.Images.Add( Priteza.Framework.Get.SkinManager.GetIconById( "LevelEditor\\LightList.ico", 24 ).ToBitmap() );
            }
            else
            {
                m_imageListLights.Images[0] = Priteza.Framework.Get.SkinManager.GetIconById( "LevelEditor\\LightList.ico", 24 ).ToBitmap();
            }
            m_listViewLights.Font = Priteza.Framework.Get.SkinManager.GetDefaultFont( 8.25f, FontStyle.Regular );
        }

        private void numericUpDownMoveOnX_ValueChanged( object sender, EventArgs e )
        {
            if( ActiveLight != null )
            {
                // Builds a new location that changes only X and keeps Y and Z; the Y and Z
                // handlers below follow the same pattern for their own axis.
                ActiveLight.Location = new Point3D( (double)m_numericUpDownMoveOnX.Value, ActiveLight.Location.Y, ActiveLight.Location.Z );
                RenderLight();
                FireOnLightChanged();
            }
        }

        private void numericUpDownMoveOnY_ValueChanged( object sender, EventArgs e )
        {
            if( ActiveLight != null )
            {
                ActiveLight.Location = new Point3D( ActiveLight.Location.X, (double)m_numericUpDownMoveOnY.Value, ActiveLight.Location.Z );
                RenderLight();
                FireOnLightChanged();
            }
        }

        private void numericUpDownMoveOnZ_ValueChanged( object sender, EventArgs e )
        {
            if( ActiveLight != null )
            {
                ActiveLight.Location = new Point3D( ActiveLight.Location.X, ActiveLight.Location.Y, (double)m_numericUpDownMoveOnZ.Value );
                RenderLight();
                FireOnLightChanged();
            }
        }

        /// <summary>
        /// Reloads the button icons, the list icon and the list font for the new skin.
        /// </summary>
        private void m_skinManager_SkinThemeChanged( object sender, EventArgs e )
        {
            RecreateImages();
        }

        #endregion

        #region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_labelInfo = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_panelButtons = new System.Windows.Forms.Panel();
            this.m_buttonRemoveLight = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonAddLight = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_numericUpDownMoveOnX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelLocationOnZ = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericUpDownMoveOnZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelLocationOnY = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericUpDownMoveOnY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelLocationOnX = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_groupBoxLocation = new Priteza.Framework.Skin.Controls.SeparatedGroupBox( this.components );
            this.m_groupBoxLightList = new Priteza.Framework.Skin.Controls.SeparatedGroupBox( this.components );
            this.m_listViewLights = new Priteza.Framework.Skin.Controls.ListViewEx();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_groupBoxProperties = new Priteza.Framework.Skin.Controls.SeparatedGroupBox( this.components );
            this.m_lightPropertiesControl = new LightPropertiesControl();
            this.m_splitterTop = new System.Windows.Forms.Splitter();
            this.m_panelTop.SuspendLayout();
            this.m_panelButtons.SuspendLayout();
            this.m_groupBoxLocation.SuspendLayout();
            this.m_groupBoxLightList.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            this.m_groupBoxProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTop
            // 
            this.m_panelTop.Controls.Add( this.m_labelInfo );
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point( 0, 0 );
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size( 336, 182 );
            this.m_panelTop.TabIndex = 27;
            // 
            // m_labelInfo
            // 
            this.m_labelInfo.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right );
            this.m_labelInfo.BackColor = System.Drawing.Color.Transparent;
            this.m_labelInfo.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204 );
            this.m_labelInfo.Location = new System.Drawing.Point( 7, 82 );
            this.m_labelInfo.Name = "m_labelInfo";
            this.m_labelInfo.Size = new System.Drawing.Size( 316, 32 );
            this.m_labelInfo.TabIndex = 0;
            this.m_labelInfo.Text = "Please, pick a part of object first";
            this.m_labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_panelButtons
            // 
            this.m_panelButtons.Controls.Add( this.m_buttonRemoveLight );
            this.m_panelButtons.Controls.Add( this.m_buttonAddLight );
            this.m_panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelButtons.Location = new System.Drawing.Point( 0, 5 );
            this.m_panelButtons.Name = "m_panelButtons";
            this.m_panelButtons.Size = new System.Drawing.Size( 319, 50 );
            this.m_panelButtons.TabIndex = 28;
            // 
            // m_buttonRemoveLight
            // 
            this.m_buttonRemoveLight.ActiveTextColor = false;
            this.m_buttonRemoveLight.AdvancedMode = true;
            this.m_buttonRemoveLight.AutoCheck = false;
            this.m_buttonRemoveLight.AutoScaleIcon = false;
            this.m_buttonRemoveLight.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRemoveLight.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRemoveLight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonRemoveLight.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.m_buttonRemoveLight.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.m_buttonRemoveLight.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRemoveLight.Checked = false;
            this.m_buttonRemoveLight.DarkShadeColor = System.Drawing.Color.FromArgb( 168, 155, 140 );
            this.m_buttonRemoveLight.Description = "";
            this.m_buttonRemoveLight.DisabledIcon = null;
            this.m_buttonRemoveLight.Enabled = false;
            this.m_buttonRemoveLight.ForeColorGradient = System.Drawing.Color.FromArgb( 233, 229, 224 );
            this.m_buttonRemoveLight.Icon = null;
            this.m_buttonRemoveLight.IconMouseDown = null;
            this.m_buttonRemoveLight.IconMouseOver = null;
            this.m_buttonRemoveLight.Id = null;
            this.m_buttonRemoveLight.IgnoreSkin = false;
            this.m_buttonRemoveLight.Location = new System.Drawing.Point( 179, 7 );
            this.m_buttonRemoveLight.Name = "m_buttonRemoveLight";
            this.m_buttonRemoveLight.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRemoveLight.ShowDialogIndicator = false;
            this.m_buttonRemoveLight.ShowSettingsIndicator = false;
            this.m_buttonRemoveLight.Size = new System.Drawing.Size( 103, 36 );
            this.m_buttonRemoveLight.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Bitten;
            this.m_buttonRemoveLight.TabIndex = 26;
            this.m_buttonRemoveLight.Text = "Remove";
            this.m_buttonRemoveLight.TextAntiAlias = false;
            this.m_buttonRemoveLight.TextOffset = 0;
            this.m_buttonRemoveLight.UseOverline = false;
            this.m_buttonRemoveLight.UseRightLine = false;
            this.m_buttonRemoveLight.UseVisualStyleBackColor = false;
            this.m_buttonRemoveLight.Click += new System.EventHandler( this.buttonRemoveLight_Click );
            // 
            // m_buttonAddLight
            // 
            this.m_buttonAddLight.ActiveTextColor = false;
            this.m_buttonAddLight.AdvancedMode = true;
            this.m_buttonAddLight.AutoCheck = false;
            this.m_buttonAddLight.AutoScaleIcon = false;
            this.m_buttonAddLight.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAddLight.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAddLight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonAddLight.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.m_buttonAddLight.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.m_buttonAddLight.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAddLight.Checked = false;
            this.m_buttonAddLight.DarkShadeColor = System.Drawing.Color.FromArgb( 168, 155, 140 );
            this.m_buttonAddLight.Description = "";
            this.m_buttonAddLight.DisabledIcon = null;
            this.m_buttonAddLight.ForeColorGradient = System.Drawing.Color.FromArgb( 233, 229, 224 );
            this.m_buttonAddLight.Icon = null;
            this.m_buttonAddLight.IconMouseDown = null;
            this.m_buttonAddLight.IconMouseOver = null;
            this.m_buttonAddLight.Id = null;
            this.m_buttonAddLight.IgnoreSkin = false;
            this.m_buttonAddLight.Location = new System.Drawing.Point( 52, 7 );
            this.m_buttonAddLight.Name = "m_buttonAddLight";
            this.m_buttonAddLight.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAddLight.ShowDialogIndicator = false;
            this.m_buttonAddLight.ShowSettingsIndicator = false;
            this.m_buttonAddLight.Size = new System.Drawing.Size( 103, 36 );
            this.m_buttonAddLight.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Bitten;
            this.m_buttonAddLight.TabIndex = 25;
            this.m_buttonAddLight.Text = "Add light";
            this.m_buttonAddLight.TextAntiAlias = false;
            this.m_buttonAddLight.TextOffset = 0;
            this.m_buttonAddLight.UseOverline = false;
            this.m_buttonAddLight.UseRightLine = false;
            this.m_buttonAddLight.UseVisualStyleBackColor = false;
            this.m_buttonAddLight.Click += new System.EventHandler( this.buttonAddLight_Click );
            // 
            // numericUpDownMoveOnX
            // 
            this.m_numericUpDownMoveOnX.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownMoveOnX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownMoveOnX.DecimalPlaces = 0;
            this.m_numericUpDownMoveOnX.Empty = false;
            this.m_numericUpDownMoveOnX.Increment = new decimal( new int[] {
            5,
            0,
            0,
            0} );
            this.m_numericUpDownMoveOnX.IncrementImperial = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.m_numericUpDownMoveOnX.IsIncrementOnMouseWheel = true;
            this.m_numericUpDownMoveOnX.ListIncrement = new decimal[] {
            new decimal( new int[] {
            1,
            0,
            0,
            65536}),
            new decimal( new int[] {
            5,
            0,
            0,
            65536}),
            new decimal( new int[] {
            1,
            0,
            0,
            0}),
            new decimal( new int[] {
            5,
            0,
            0,
            0}),
            new decimal( new int[] {
            10,
            0,
            0,
            0}),
            new decimal( new int[] {
            20,
            0,
            0,
            0}),
            new decimal( new int[] {
            50,
            0,
            0,
            0}),
            new decimal( new int[] {
            100,
            0,
            0,
            0})};
            this.m_numericUpDownMoveOnX.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericUpDownMoveOnX.Location = new System.Drawing.Point( 119, 29 );
            this.m_numericUpDownMoveOnX.Maximum = new decimal( new int[] {
            1000000,
            0,
            0,
            0} );
            this.m_numericUpDownMoveOnX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.English;
            this.m_numericUpDownMoveOnX.Minimum = new decimal( new int[] {
            1000000,
            0,
            0,
            -2147483648} );
            this.m_numericUpDownMoveOnX.MinimumSize = new System.Drawing.Size( 0, 20 );
            this.m_numericUpDownMoveOnX.Name = "m_numericUpDownMoveOnX";
            this.m_numericUpDownMoveOnX.QuickMode = false;
            this.m_numericUpDownMoveOnX.ReadOnly = false;
            this.m_numericUpDownMoveOnX.Size = new System.Drawing.Size( 140, 20 );
            this.m_numericUpDownMoveOnX.SizeButtons = new System.Drawing.Size( 20, 18 );
            this.m_numericUpDownMoveOnX.TabIndex = 77;
            this.m_numericUpDownMoveOnX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownMoveOnX.UnitID = Priteza.Framework.Unit.UnitID.mm;
            this.m_numericUpDownMoveOnX.UseUnitsFromSettings = false;
            this.m_numericUpDownMoveOnX.Value = new decimal( new int[] {
            0,
            0,
            0,
            0} );
            this.m_numericUpDownMoveOnX.ValueHidden = false;
            this.m_numericUpDownMoveOnX.VisibleButtons = true;
            this.m_numericUpDownMoveOnX.VisibleIncrementButton = true;
            this.m_numericUpDownMoveOnX.VisibleUnit = false;
            this.m_numericUpDownMoveOnX.ValueChanged += new System.EventHandler( this.numericUpDownMoveOnX_ValueChanged );
            // 
            // m_labelLocationOnZ
            // 
            this.m_labelLocationOnZ.BackColor = System.Drawing.Color.Transparent;
            this.m_labelLocationOnZ.Location = new System.Drawing.Point( 3, 78 );
            this.m_labelLocationOnZ.Name = "m_labelLocationOnZ";
            this.m_labelLocationOnZ.Size = new System.Drawing.Size( 105, 25 );
            this.m_labelLocationOnZ.TabIndex = 82;
            this.m_labelLocationOnZ.Text = "Move on Z";
            this.m_labelLocationOnZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownMoveOnZ
            // 
            this.m_numericUpDownMoveOnZ.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownMoveOnZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownMoveOnZ.DecimalPlaces = 0;
            this.m_numericUpDownMoveOnZ.Empty = false;
            this.m_numericUpDownMoveOnZ.Increment = new decimal( new int[] {
            5,
            0,
            0,
            0} );
            this.m_numericUpDownMoveOnZ.IncrementImperial = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.m_numericUpDownMoveOnZ.IsIncrementOnMouseWheel = true;
            this.m_numericUpDownMoveOnZ.ListIncrement = new decimal[] {
            new decimal( new int[] {
            1,
            0,
            0,
            65536}),
            new decimal( new int[] {
            5,
            0,
            0,
            65536}),
            new decimal( new int[] {
            1,
            0,
            0,
            0}),
            new decimal( new int[] {
            5,
            0,
            0,
            0}),
            new decimal( new int[] {
            10,
            0,
            0,
            0}),
            new decimal( new int[] {
            20,
            0,
            0,
            0}),
            new decimal( new int[] {
            100,
            0,
            0,
            0})};
            this.m_numericUpDownMoveOnZ.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericUpDownMoveOnZ.Location = new System.Drawing.Point( 119, 81 );
            this.m_numericUpDownMoveOnZ.Maximum = new decimal( new int[] {
            1000000,
            0,
            0,
            0} );
            this.m_numericUpDownMoveOnZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.English;
            this.m_numericUpDownMoveOnZ.Minimum = new decimal( new int[] {
            1000000,
            0,
            0,
            -2147483648} );
            this.m_numericUpDownMoveOnZ.MinimumSize = new System.Drawing.Size( 0, 20 );
            this.m_numericUpDownMoveOnZ.Name = "m_numericUpDownMoveOnZ";
            this.m_numericUpDownMoveOnZ.QuickMode = false;
            this.m_numericUpDownMoveOnZ.ReadOnly = false;
            this.m_numericUpDownMoveOnZ.Size = new System.Drawing.Size( 140, 20 );
            this.m_numericUpDownMoveOnZ.SizeButtons = new System.Drawing.Size( 20, 18 );
            this.m_numericUpDownMoveOnZ.TabIndex = 78;
            this.m_numericUpDownMoveOnZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownMoveOnZ.UnitID = Priteza.Framework.Unit.UnitID.mm;
            this.m_numericUpDownMoveOnZ.UseUnitsFromSettings = false;
            this.m_numericUpDownMoveOnZ.Value = new decimal( new int[] {
            0,
            0,
            0,
            0} );
            this.m_numericUpDownMoveOnZ.ValueHidden = false;
            this.m_numericUpDownMoveOnZ.VisibleButtons = true;
            this.m_numericUpDownMoveOnZ.VisibleIncrementButton = true;
            this.m_numericUpDownMoveOnZ.VisibleUnit = false;
            this.m_numericUpDownMoveOnZ.ValueChanged += new System.EventHandler( this.numericUpDownMoveOnZ_ValueChanged );
            // 
            // m_labelLocationOnY
            // 
            this.m_labelLocationOnY.BackColor = System.Drawing.Color.Transparent;
            this.m_labelLocationOnY.Location = new System.Drawing.Point( 3, 52 );
            this.m_labelLocationOnY.Name = "m_labelLocationOnY";
            this.m_labelLocationOnY.Size = new System.Drawing.Size( 105, 25 );
            this.m_labelLocationOnY.TabIndex = 81;
            this.m_labelLocationOnY.Text = "Move on Y";
            this.m_labelLocationOnY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownMoveOnY
            // 
            this.m_numericUpDownMoveOnY.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownMoveOnY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownMoveOnY.DecimalPlaces = 0;
            this.m_numericUpDownMoveOnY.Empty = false;
            this.m_numericUpDownMoveOnY.Increment = new decimal( new int[] {
            5,
            0,
            0,
            0} );
            this.m_numericUpDownMoveOnY.IncrementImperial = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.m_numericUpDownMoveOnY.IsIncrementOnMouseWheel = true;
            this.m_numericUpDownMoveOnY.ListIncrement = new decimal[] {
            new decimal( new int[] {
            1,
            0,
            0,
            65536}),
            new decimal( new int[] {
            5,
            0,
            0,
            65536}),
            new decimal( new int[] {
            1,
            0,
            0,
            0}),
            new decimal( new int[] {
            5,
            0,
            0,
            0}),
            new decimal( new int[] {
            10,
            0,
            0,
            0}),
            new decimal( new int[] {
            20,
            0,
            0,
            0}),
            new decimal( new int[] {
            50,
            0,
            0,
            0}),
            new decimal( new int[] {
            100,
            0,
            0,
            0})};
            this.m_numericUpDownMoveOnY.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericUpDownMoveOnY.Location = new System.Drawing.Point( 119, 55 );
            this.m_numericUpDownMoveOnY.Maximum = new decimal( new int[] {
            1000000,
            0,
            0,
            0} );
            this.m_numericUpDownMoveOnY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.English;
            this.m_numericUpDownMoveOnY.Minimum = new decimal( new int[] {
            1000000,
            0,
            0,
            -2147483648} );
            this.m_numericUpDownMoveOnY.MinimumSize = new System.Drawing.Size( 0, 20 );
            this.m_numericUpDownMoveOnY.Name = "m_numericUpDownMoveOnY";
            this.m_numericUpDownMoveOnY.QuickMode = false;
            this.m_numericUpDownMoveOnY.ReadOnly = false;
            this.m_numericUpDownMoveOnY.Size = new System.Drawing.Size( 140, 20 );
            this.m_numericUpDownMoveOnY.SizeButtons = new System.Drawing.Size( 20, 18 );
            this.m_numericUpDownMoveOnY.TabIndex = 79;
            this.m_numericUpDownMoveOnY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownMoveOnY.UnitID = Priteza.Framework.Unit.UnitID.mm;
            this.m_numericUpDownMoveOnY.UseUnitsFromSettings = false;
            this.m_numericUpDownMoveOnY.Value = new decimal( new int[] {
            0,
            0,
            0,
            0} );
            this.m_numericUpDownMoveOnY.ValueHidden = false;
            this.m_numericUpDownMoveOnY.VisibleButtons = true;
            this.m_numericUpDownMoveOnY.VisibleIncrementButton = true;
            this.m_numericUpDownMoveOnY.VisibleUnit = false;
            this.m_numericUpDownMoveOnY.ValueChanged += new System.EventHandler( this.numericUpDownMoveOnY_ValueChanged );
            // 
            // m_labelLocationOnX
            // 
            this.m_labelLocationOnX.BackColor = System.Drawing.Color.Transparent;
            this.m_labelLocationOnX.Location = new System.Drawing.Point( 3, 26 );
            this.m_labelLocationOnX.Name = "m_labelLocationOnX";
            this.m_labelLocationOnX.Size = new System.Drawing.Size( 105, 25 );
            this.m_labelLocationOnX.TabIndex = 80;
            this.m_labelLocationOnX.Text = "Move on X";
            this.m_labelLocationOnX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_groupBoxLocation
            // 
            this.m_groupBoxLocation.BackColor = System.Drawing.Color.FromArgb( 250, 250, 250 );
            this.m_groupBoxLocation.BoldHeader = true;
            this.m_groupBoxLocation.BottomBorderImage = null;
            this.m_groupBoxLocation.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxLocation.Controls.Add( this.m_numericUpDownMoveOnX );
            this.m_groupBoxLocation.Controls.Add( this.m_labelLocationOnZ );
            this.m_groupBoxLocation.Controls.Add( this.m_labelLocationOnX );
            this.m_groupBoxLocation.Controls.Add( this.m_numericUpDownMoveOnZ );
            this.m_groupBoxLocation.Controls.Add( this.m_numericUpDownMoveOnY );
            this.m_groupBoxLocation.Controls.Add( this.m_labelLocationOnY );
            this.m_groupBoxLocation.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxLocation.DrawLeftLine = false;
            this.m_groupBoxLocation.Location = new System.Drawing.Point( 0, 127 );
            this.m_groupBoxLocation.Name = "m_groupBoxLocation";
            this.m_groupBoxLocation.Padding = new System.Windows.Forms.Padding( 0, 25, 0, 0 );
            this.m_groupBoxLocation.Size = new System.Drawing.Size( 319, 120 );
            this.m_groupBoxLocation.TabIndex = 29;
            this.m_groupBoxLocation.TabStop = false;
            this.m_groupBoxLocation.Text = "Location";
            this.m_groupBoxLocation.TextLocationX = 16;
            this.m_groupBoxLocation.TextLocationY = 10;
            this.m_groupBoxLocation.TopBorderImage = null;
            this.m_groupBoxLocation.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_groupBoxLightList
            // 
            this.m_groupBoxLightList.BackColor = System.Drawing.Color.FromArgb( 250, 250, 250 );
            this.m_groupBoxLightList.BoldHeader = true;
            this.m_groupBoxLightList.BottomBorderImage = null;
            this.m_groupBoxLightList.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxLightList.Controls.Add( this.m_listViewLights );
            this.m_groupBoxLightList.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxLightList.DrawLeftLine = false;
            this.m_groupBoxLightList.Location = new System.Drawing.Point( 0, 55 );
            this.m_groupBoxLightList.Name = "m_groupBoxLightList";
            this.m_groupBoxLightList.Size = new System.Drawing.Size( 319, 72 );
            this.m_groupBoxLightList.TabIndex = 83;
            this.m_groupBoxLightList.TabStop = false;
            this.m_groupBoxLightList.Text = "Lights";
            this.m_groupBoxLightList.TextLocationX = 16;
            this.m_groupBoxLightList.TextLocationY = 10;
            this.m_groupBoxLightList.TopBorderImage = null;
            this.m_groupBoxLightList.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            // 
            // m_listViewLights
            // 
            this.m_listViewLights.BackColor = System.Drawing.SystemColors.Control;
            this.m_listViewLights.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listViewLights.BottomTextMargin = 1;
            this.m_listViewLights.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewLights.ForeColor = System.Drawing.Color.FromArgb( 0, 0, 0 );
            this.m_listViewLights.GradientLightenPercentage = 50;
            this.m_listViewLights.HideSelectionAdvanced = true;
            this.m_listViewLights.HoverColor = System.Drawing.Color.FromArgb( 190, 190, 190 );
            this.m_listViewLights.Location = new System.Drawing.Point( 3, 3 );
            this.m_listViewLights.MultiSelect = false;
            this.m_listViewLights.NAImg = null;
            this.m_listViewLights.Name = "m_listViewLights";
            this.m_listViewLights.SelectedItemBackColor = System.Drawing.Color.FromArgb( 235, 93, 11 );
            this.m_listViewLights.SelectedItemTextColor = System.Drawing.Color.FromArgb( 0, 0, 0 );
            this.m_listViewLights.ShadowHeight = 4;
            this.m_listViewLights.ShadowStartColor = System.Drawing.Color.FromArgb( 100, 100, 100 );
            this.m_listViewLights.ShadowWidth = 4;
            this.m_listViewLights.Size = new System.Drawing.Size( 313, 66 );
            this.m_listViewLights.TabIndex = 0;
            this.m_listViewLights.TopImageMargin = 1;
            this.m_listViewLights.UseCompatibleStateImageBehavior = false;
            this.m_listViewLights.SelectedIndexChanged += new System.EventHandler( this.m_listViewLights_SelectedIndexChanged );
            // 
            // m_panelMain
            // 
            this.m_panelMain.AutoScroll = true;
            this.m_panelMain.Controls.Add( this.m_groupBoxProperties );
            this.m_panelMain.Controls.Add( this.m_groupBoxLocation );
            this.m_panelMain.Controls.Add( this.m_groupBoxLightList );
            this.m_panelMain.Controls.Add( this.m_panelButtons );
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point( 0, 186 );
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Padding = new System.Windows.Forms.Padding( 0, 5, 0, 0 );
            this.m_panelMain.Size = new System.Drawing.Size( 336, 538 );
            this.m_panelMain.TabIndex = 84;
            // 
            // m_groupBoxProperties
            // 
            this.m_groupBoxProperties.BackColor = System.Drawing.Color.FromArgb( 250, 250, 250 );
            this.m_groupBoxProperties.BoldHeader = true;
            this.m_groupBoxProperties.BottomBorderImage = null;
            this.m_groupBoxProperties.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxProperties.Controls.Add( this.m_lightPropertiesControl );
            this.m_groupBoxProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxProperties.DrawLeftLine = false;
            this.m_groupBoxProperties.Location = new System.Drawing.Point( 0, 247 );
            this.m_groupBoxProperties.Name = "m_groupBoxProperties";
            this.m_groupBoxProperties.Padding = new System.Windows.Forms.Padding( 0, 25, 0, 0 );
            this.m_groupBoxProperties.Size = new System.Drawing.Size( 319, 400 );
            this.m_groupBoxProperties.TabIndex = 84;
            this.m_groupBoxProperties.TabStop = false;
            this.m_groupBoxProperties.Text = "Properties";
            this.m_groupBoxProperties.TextLocationX = 16;
            this.m_groupBoxProperties.TextLocationY = 10;
            this.m_groupBoxProperties.TopBorderImage = null;
            this.m_groupBoxProperties.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_lightPropertiesControl
            // 
            this.m_lightPropertiesControl.AutoScroll = true;
            this.m_lightPropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lightPropertiesControl.Location = new System.Drawing.Point( 0, 25 );
            this.m_lightPropertiesControl.Name = "m_lightPropertiesControl";
            this.m_lightPropertiesControl.Size = new System.Drawing.Size( 319, 375 );
            this.m_lightPropertiesControl.TabIndex = 0;
            // 
            // m_splitterTop
            // 
            this.m_splitterTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_splitterTop.Location = new System.Drawing.Point( 0, 182 );
            this.m_splitterTop.Name = "m_splitterTop";
            this.m_splitterTop.Size = new System.Drawing.Size( 336, 4 );
            this.m_splitterTop.TabIndex = 85;
            this.m_splitterTop.TabStop = false;
            // 
            // LightEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add( this.m_panelMain );
            this.Controls.Add( this.m_splitterTop );
            this.Controls.Add( this.m_panelTop );
            this.Name = "LightEditorControl";
            this.Size = new System.Drawing.Size( 336, 724 );
            this.m_panelTop.ResumeLayout( false );
            this.m_panelButtons.ResumeLayout( false );
            this.m_groupBoxLocation.ResumeLayout( false );
            this.m_groupBoxLightList.ResumeLayout( false );
            this.m_panelMain.ResumeLayout( false );
            this.m_groupBoxProperties.ResumeLayout( false );
            this.ResumeLayout( false );

		}
		#endregion

        /// <summary>
        /// Receives the whole edited object after any light is added, removed, moved or changed.
        /// </summary>
        public delegate void LightChangedHandler( EditableSaniObject editableSaniObject );
        /// <summary>
        /// Receives the part whose item was picked in the light list.
        /// </summary>
        public delegate void SelectedLightItemChangedHandler( ObjectPart objectPart );
    }
}
