/*
 * Provides 3D viewer controls. Some show an object alone or together with a grid model fitted
 * beneath it, one places an object in the wrapper engine as a transformed group, and one does
 * nothing at all. GridViewer and GridViewerBase share one flow: ShowObject records the bare object
 * in OriginalObject3D, builds a group of that object and a scaled clone of GridObject3D when
 * UseGrid is on and a grid is loaded, and passes the result to the base viewer. ReloadGrid must
 * succeed before UseGrid has any effect, and Refresh or RedrawObject re-run ShowObject on the
 * recorded object.
 */
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SanitaryBrowser
{
    /// <summary>
    /// Displays one object through the wrapper engine as an object group keyed by that object, so
    /// replacing or re-transforming it swaps the engine entry rather than adding a second one.
    /// </summary>
    public class GroupedViewer : GridViewerBase
    {

        public GroupedViewer(bool max)
            : base(max)
        {

        }
        public Object3D GroupObject
        {
            // Initializes on first use. It removes the previous object's engine group before
            // storing the new one, otherwise the old object would stay drawn, and the zero
            // translation then adds the new object untransformed.
            set
            {
                if (!isInitialized)
                {
                    Initialize();
                }
                if (originalObject3D != null)
                {
                    if (Wrapper3DEngine().Contains(originalObject3D))
                        Wrapper3DEngine().RemoveObjectGroupByKey(originalObject3D);
                }
                originalObject3D = value;
                Matrix4D target = Matrix4D.BuildTranslation(0, 0, 0);
                ApplyTransform(target);
            }
            get
            {
                return originalObject3D;
            }
        }

        /// <summary>
        /// Replaces GroupObject's engine group with a new group carrying the given transform.
        /// Removing first keeps at most one group under the object's key, and with no object set
        /// the call only repaints.
        /// </summary>
        public void ApplyTransform(ITransform3D target)
        {

            if (GroupObject != null)
            {
                if (Wrapper3DEngine().Contains(GroupObject))
                    Wrapper3DEngine().RemoveObjectGroupByKey(GroupObject);

                WrapperObjectCollection objC = new WrapperObjectCollection(WrapperObjectType.ObjectGroup);
                objC.Transform = target;
                objC.Add(originalObject3D);
                Wrapper3DEngine().AddObjectGroup(objC, GroupObject);
            }
            this.Invalidate();
        }

    }
    public class GridViewer : ObjectViewer.Object3DViewerControl
    {
        public GridViewer() : base(true)
        {

        }

        #region property

        private bool agridview;
		/// <summary>
		/// Görünürlük ayarı
		/// </summary>
		/// <value><c>True</c> ise Nesnenin yanında da görünür olur.<c>False</c> Ise gizlenir</value>
		public bool UseGrid
		{
			// Only a switch from on to off redraws at once, which removes the grid. Switching on
			// just stores the flag, so the grid appears at the next ShowObject, Refresh or
			// RedrawObject.
			set
			{
				if (!value && agridview)
				{
					agridview = value;
                    Refresh();
					return;
				}
				agridview = value;

			}
            get
            {
                return agridview;
            }
		}

        #endregion

        public void ReloadGrid()
        {
            LoadGrid();
        }

        /// <summary>
        /// Hides Control.Refresh with new, so only calls through a GridViewer reference rebuild the
        /// scene from OriginalObject3D. A call through a Control reference gets the base Refresh
        /// instead.
        /// </summary>
        public new void Refresh()
        {
            ShowObject(OriginalObject3D);
        }

        public void RedrawObject()
        {
            ShowObject(OriginalObject3D);
        }

        public override void ShowObject(Priteza.Geom3D.Objects3d.Object3D target)
        {
            // The bare object is stored before any grid group is built, so a later Refresh starts
            // from the object alone and grids never nest inside earlier groups. With a null target
            // and the grid on, CreateGridGroup returns null and null is shown.
            OriginalObject3D = target;
            Priteza.Geom3D.Objects3d.Object3D shownObject = target;
            if (UseGrid && GridObject3D != null)
            {
                shownObject = CreateGridGroup(target);

            }
            base.ShowObject(shownObject);
        }

        private void LoadGrid()
        {
            // A failed load is ignored and leaves GridObject3D as it was, so the grid stays
            // unavailable or keeps the model loaded before.
            try
            {
                this.GridObject3D = Loading.GeometryLoader.Load(Priteza.Framework.Get.PritezaSettings.PritezaDataPath + @"\3dengine\3dGrid.WRL");
            }
            catch
            {

            }
        }

        private Priteza.Geom3D.Objects3d.Object3D CreateGridGroup(Priteza.Geom3D.Objects3d.Object3D target)
        {
            if (target == null)
            {
                return null;
            }
            if (this.GridObject3D == null)
            {
                return null;
            }

            // Works on a clone so the loaded grid keeps its original size for the next call.
            Priteza.Geom3D.Objects3d.Object3D gridObject = GridObject3D.Clone();
            Priteza.Geom3D.Objects3d.BoundingBox boundingBoxGrid = gridObject.CalculateBoundingBox();
            Priteza.Geom3D.Objects3d.BoundingBox boundingBoxTarget = target.CalculateBoundingBox();

            double theSmallestDistance = boundingBoxTarget.SizeX;
            // The first assignment is overwritten, and the value ends as the smaller of the
            // target's X and Y sizes.
            if (boundingBoxTarget.SizeX < boundingBoxTarget.SizeY) theSmallestDistance = boundingBoxTarget.SizeX; else theSmallestDistance = boundingBoxTarget.SizeY;

            // Long, narrow objects get a grid half their MaxSize wide, others one 1.1 times their
            // smaller footprint side. Example: SizeX 100, SizeY 20, MaxSize 100 gives 100/20 = 5 >
            // 4, so the grid becomes 50 wide; SizeX 40, SizeY 30, MaxSize 40 gives 1.33, so it
            // becomes 33. A zero smaller side divides to infinity and takes the first branch.
            if (boundingBoxTarget.MaxSize / theSmallestDistance > 4)
                ScaleObject(gridObject, boundingBoxGrid.SizeX, boundingBoxTarget.MaxSize / 2, new Priteza.Geom3D.Vector3D(1, 0, 0), true);
            else
                ScaleObject(gridObject, boundingBoxGrid.SizeX, theSmallestDistance * 1.1f, new Priteza.Geom3D.Vector3D(1, 0, 0), true);

            // Measured again because the placement below needs the grid's scaled size.
            boundingBoxGrid = gridObject.CalculateBoundingBox();

            // Moves the grid half its scaled width left of the target's X centre, onto the
            // target's Y centre, and half its Z size below the target's lowest Z.
            Matrix4D translationMatrix = Matrix4D.BuildTranslation((boundingBoxTarget.CenterPoint.X - boundingBoxGrid.SizeX / 2), boundingBoxTarget.CenterPoint.Y, boundingBoxTarget.MinZ - boundingBoxGrid.SizeZ / 2);

            gridObject.Transform = translationMatrix;
            gridObject.CompileTransform();

            // The target comes first and the grid second in the group, which the base viewer then
            // draws in place of the target.
            Priteza.Geom3D.Objects3d.Object3DGroup groupObject = new Priteza.Geom3D.Objects3d.Object3DGroup();

            groupObject.Children.Add(target);
            groupObject.Children.Add(gridObject);


            return groupObject;
        }


        /// <summary>
        /// Scales by newValue / oldValue, uniformly when keepProportional is set and otherwise only
        /// along direction: direction (1,0,0) with rate 2 gives factors (2,1,1). An oldValue of 0
        /// gives an infinite rate.
        /// </summary>
        private void ScaleObject(Priteza.Geom3D.Objects3d.Object3D target, double oldValue, double newValue, Priteza.Geom3D.Vector3D direction, bool keepProportional)
        {
            if (target == null)
            {
                return;
            }
            double rate = System.Convert.ToDouble(newValue) / oldValue;

            if (keepProportional)
            {
                target.CompileTransform(Matrix4D.BuildScale(rate));
            }
            else
            {
                Priteza.Geom3D.Vector3D proportionalDir = new Priteza.Geom3D.Vector3D(1, 1, 1) - direction + (direction * rate);
                target.CompileTransform(Matrix4D.BuildScale(proportionalDir.X, proportionalDir.Y, proportionalDir.Z));
            }

        }

        /// <summary>
        /// Cisimlerin boyutu çok küçük iken grid de kabarık görünüyor.
        /// </summary>
        private void ScaleGrid(Priteza.Geom3D.Objects3d.Object3D target)
        {
            target.CompileTransform(Priteza.Geom3D.Matrix4D.BuildScale(3.0, 3.0, 0.5));
        }

    }
    /// <summary>
    /// Viewer whose Reset overloads and ShowObject all return without doing anything.
    /// </summary>
    internal class NullViewer : ObjectViewer.IObject3DViewer
    {
        public override void Reset()
        {
            return;
        }

        public override void Reset(float x, float y)
        {
        }

        public override void Reset(float x, float y, float z)
        {
        }

        public override void ShowObject(Priteza.Geom3D.Objects3d.Object3D target)
        {
        }
    }

    /// <summary>
    /// Follows the same display flow as GridViewer, except that a compact object's grid is twice
    /// its smaller footprint side rather than 1.1 times. It also carries designer layout and
    /// disposal.
    /// </summary>
    public class GridViewerBase : ObjectViewer.Object3DViewerControl
    {
        private System.ComponentModel.IContainer components = null;

        public GridViewerBase(bool max) : base(max)
        {

        }

        #region property
        private bool state = false;

        /// <summary>
        /// Görünürlük ayarı
        /// </summary>
        /// <value><c>True</c> ise Nesnenin yanında da görünür olur.<c>False</c> Ise gizlenir</value>
        public bool UseGrid
        {
            get
            {
                return state;
            }
            set
            {
                if (!value && state)
                {
                    state = value;
                    Refresh();
                    return;
                }
                state = value;
            }
        }
        #endregion

        public void ReloadGrid()
        {
            LoadGrid();
        }

        public new void Refresh()
        {
            ShowObject(OriginalObject3D);
        }

        public void RedrawObject()
        {
            ShowObject(OriginalObject3D);
        }

        public override void ShowObject(Priteza.Geom3D.Objects3d.Object3D target)
        {
            OriginalObject3D = target;
            Priteza.Geom3D.Objects3d.Object3D shownObject = target;
            if (UseGrid && GridObject3D != null)
            {
                shownObject = CreateGridGroup(target);

            }
            base.ShowObject(shownObject);
        }

        private void LoadGrid()
        {
            try
            {
                this.GridObject3D = Loading.GeometryLoader.Load(Priteza.Framework.Get.PritezaSettings.PritezaDataPath + @"\3dengine\3dGrid.WRL");
            }
            catch
            {

            }
        }

        private Priteza.Geom3D.Objects3d.Object3D CreateGridGroup(Priteza.Geom3D.Objects3d.Object3D target)
        {
            if (target == null)
            {
                return null;
            }
            if (this.GridObject3D == null)
            {
                return null;
            }

            Priteza.Geom3D.Objects3d.Object3D gridObject = GridObject3D.Clone();
            Priteza.Geom3D.Objects3d.BoundingBox boundingBoxGrid = gridObject.CalculateBoundingBox();
            Priteza.Geom3D.Objects3d.BoundingBox boundingBoxTarget = target.CalculateBoundingBox();

            double theSmallestDistance = boundingBoxTarget.SizeX;
            if (boundingBoxTarget.SizeX < boundingBoxTarget.SizeY) theSmallestDistance = boundingBoxTarget.SizeX; else theSmallestDistance = boundingBoxTarget.SizeY;

            // Example: SizeX 40, SizeY 30, MaxSize 40 gives a ratio under 4, so the grid is scaled
            // to 60 wide.
            if (boundingBoxTarget.MaxSize / theSmallestDistance > 4)
                ScaleObject(gridObject, boundingBoxGrid.SizeX, boundingBoxTarget.MaxSize / 2, new Priteza.Geom3D.Vector3D(1, 0, 0), true);
            else
                ScaleObject(gridObject, boundingBoxGrid.SizeX, theSmallestDistance * 2, new Priteza.Geom3D.Vector3D(1, 0, 0), true);

            boundingBoxGrid = gridObject.CalculateBoundingBox();

            Matrix4D translationMatrix = Matrix4D.BuildTranslation((boundingBoxTarget.CenterPoint.X - boundingBoxGrid.SizeX / 2), boundingBoxTarget.CenterPoint.Y, boundingBoxTarget.MinZ - boundingBoxGrid.SizeZ / 2);

            gridObject.Transform = translationMatrix;
            gridObject.CompileTransform();

            Priteza.Geom3D.Objects3d.Object3DGroup groupObject = new Priteza.Geom3D.Objects3d.Object3DGroup();

            groupObject.Children.Add(target);
            groupObject.Children.Add(gridObject);


            return groupObject;
        }


        private void ScaleObject(Priteza.Geom3D.Objects3d.Object3D target, double oldValue, double newValue, Priteza.Geom3D.Vector3D direction, bool keepProportional)
        {
            if (target == null)
            {
                return;
            }
            double rate = System.Convert.ToDouble(newValue) / oldValue;

            if (keepProportional)
            {
                target.CompileTransform(Matrix4D.BuildScale(rate));
            }
            else
            {
                Priteza.Geom3D.Vector3D proportionalDir = new Priteza.Geom3D.Vector3D(1, 1, 1) - direction + (direction * rate);
                target.CompileTransform(Matrix4D.BuildScale(proportionalDir.X, proportionalDir.Y, proportionalDir.Z));
            }

        }

        /// <summary>
        /// Disposes the components container only when managed state is being released and the
        /// container exists, then lets the base control release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CommonObjectViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GeometryViewer";
            this.Size = new System.Drawing.Size(381, 349);
            this.ResumeLayout(false);

        }

        #endregion

    }

}
