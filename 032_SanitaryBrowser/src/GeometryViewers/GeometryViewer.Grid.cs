/*
 * Shows a 3D object on a floor grid, which can be turned on or off. The grid mesh is loaded from a
 * WRL file under the data path. SetObject3D keeps the caller's object as OriginalObject3D so the
 * scene can be rebuilt later. When the grid is on and loaded, the object is grouped with a scaled
 * and shifted copy of the grid before it goes to the base viewer. ApplyGrid and ReapplyGrid feed
 * the stored object back through SetObject3D, which rebuilds the scene for the current grid
 * setting.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Dragdrop;
using Priteza.Framework;
using Priteza.Framework.General;
using Priteza.Framework.Drawing2D;
using GalmeRel;
using GalmeRel.Matrix;
using GalmeRel.Polynomial;
using GalmeRel.Polynomial.NumericSolutions;
using GalmeRel.Polynomial.Analysis;
using GalmeRel.Optimization;
using ErrorHandler;
using Priteza.Datamodel;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.IO;
using Priteza.Datamodel.Model;
using Priteza.Datamodel.Model.PfPropertyTypes;
using Priteza.Datamodel.Model.PropertyTypes;
using Priteza.Datamodel.Settings;
using Priteza.Downloader;
using Priteza.Datamodel.Table;
using Priteza.Datamodel.Table.TableData;
using Priteza.Datamodel.XmlUtility;
using Priteza.Datamodel.UndoRedo;
using Priteza.Datamodel.Measure;
using Priteza.Wrapper3D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D.Primitives;
using Priteza.Mesh3D;
using Priteza.Structures;
using Priteza.Rendering3D.Engine3D;
using Priteza.Geom3D.Parametric;
using Priteza.Rendering3D.Sections;
using Priteza.NurbsModeller.model;
using Priteza.NurbsModeller.Roc;
using Priteza.ShapeCustomization.Sketch;

using Priteza.ViewerCommunication;
using Priteza.ShapeCustomization.GeometricDesign;
using Priteza.Data.Message;
using Priteza.Data.Message.Transaction;
using Priteza.Data.Message.Objects;


using Microsoft.Win32;

namespace GeometryViewers
{
    public partial class GeometryViewer : Viewer3D
    {
        public GeometryViewer(bool zoomExtend) : base(zoomExtend)
        {

        }

        /// <summary>
        /// Turning the grid off redraws at once, so the grid disappears. Turning it on only sets
        /// the flag, and the grid shows after the next SetObject3D or ReapplyGrid.
        /// </summary>
        public bool GridEnabled
        {
            get
            {
                return gridEnabled;
            }
            set
            {

                if (value == false && gridEnabled)
                {
                    gridEnabled = value;
                    ApplyGrid();
                }
                else
                {
                    gridEnabled = value;
                }
            }
        }


        /// <summary>
        /// Loading alone leaves the current scene as it is. Call ReapplyGrid afterwards to show the
        /// new grid.
        /// </summary>
        public void ReloadGrid()
        {
            LoadGrid();
        }

        /// <summary>
        /// Declared with new, so this hides the base member: a call made through a Viewer3D
        /// reference runs the base version instead.
        /// </summary>
        public new void ApplyGrid()
        {
            SetObject3D(OriginalObject3D);
        }
        public void ReapplyGrid()
        {
            SetObject3D(OriginalObject3D);
        }
        

        /// <summary>
        /// The object is stored before the grid is fitted, so a later rebuild always starts from
        /// the object without a grid. A null object stays null and the base viewer receives null.
        /// </summary>
        public override void SetObject3D(Object3D noktalar)
        {
            OriginalObject3D = noktalar;
            Object3D gideceknokta = noktalar;
            if (GridEnabled && GridObject3D != null)
            {
                gideceknokta = FitGridToObject(noktalar);
            }
            base.SetObject3D(gideceknokta);
        }

        private void LoadGrid()
        {
            try
            {
                // Any load error is swallowed and GridObject3D keeps its old value, which is null
                // if no load ever succeeded. The viewer then shows objects without a grid.
                GridObject3D = ModelIO.Object3DLoader.Load(Priteza.Framework.Get.PritezaSettings.PritezaDataPath + @"\3dengine\3dGrid.WRL");
            }
            catch
            {

            }
        }
        private Object3D FitGridToObject(Object3D noktalar)
        {
            if (noktalar == null) { return null; }
            if (GridObject3D == null) { return null; }
            Object3D gridprepare = GridObject3D.Clone();//yapilacak isi tamamlanmis grid kopyası
            BoundingBox Box = gridprepare.CalculateBoundingBox();
            BoundingBox Box2 = noktalar.CalculateBoundingBox();

            double sizetobeset = Box2.SizeX;
            // This picks the smaller of the object's X and Y extents, so the value assigned just
            // above is always replaced.
            if (Box2.SizeX < Box2.SizeY)
            {
                sizetobeset = Box2.SizeX;

            }
            else
            {
                sizetobeset = Box2.SizeY;
            }
            // Elongated objects get a grid half the object's MaxSize wide, and other objects get
            // one twice the short side. For example, a 10 by 50 object has a ratio of 5, so the
            // grid width is 25. A 10 by 20 object has a ratio of 2, so the grid width is 20. If
            // the short side is 0, the ratio becomes infinite and the first branch is taken.
            if (Box2.MaxSize / sizetobeset > 4)
            {
                ScaleObject(gridprepare, Box.SizeX, Box2.MaxSize / 2, new Priteza.Geom3D.Vector3D(1, 0, 0), true);


            }
            else
            {
                ScaleObject(gridprepare, Box.SizeX, sizetobeset * 2, new Priteza.Geom3D.Vector3D(1, 0, 0), true);
                

            }

            // The box is measured again after scaling, so the offsets below use the grid's scaled
            // size.
            Box = gridprepare.CalculateBoundingBox();
            // This shifts the grid by half its scaled width in X and half its scaled height below
            // the object's lowest Z. In Y it moves to the object's centre.
            Matrix4D TS2 = Matrix4D.BuildTranslation(Box2.CenterPoint.X - Box.SizeX / 2, Box2.CenterPoint.Y, Box2.MinZ - Box.SizeZ / 2);

            gridprepare.Transform = TS2;
            gridprepare.CompileTransform();

            // The group holds the caller's own object together with the prepared grid copy. The
            // stored grid is left untouched.
            Object3DGroup g = new Object3DGroup { Children = { noktalar, gridprepare } };
            return g;


        }



        /// <summary>
        /// The scale factor is the target size divided by the current size. For example, 25 / 100
        /// gives 0.25. With scale set to true, every axis is scaled by the same factor, and both
        /// callers pass true.
        /// </summary>
        private void ScaleObject(Object3D prepare, double sizeExpanders, double sizetobeset, Priteza.Geom3D.Vector3D dir, bool scale)
        {
            if (prepare == null) { return; }
            double scalevalue = Convert.ToDouble(sizetobeset) / sizeExpanders;
            if (scale)
            {
                prepare.CompileTransform(Matrix4D.BuildScale(scalevalue));
            }
            else
            {
                // This gives the factor on the axes set in dir and 1 on the others. For example,
                // dir (1,0,0) with a factor of 0.5 gives (0.5, 1, 1).
                Priteza.Geom3D.Vector3D Vzector =new Priteza.Geom3D.Vector3D(1,1,1)- dir + (dir * scalevalue);
                prepare.CompileTransform(Matrix4D.BuildScale(Vzector.X, Vzector.Y, Vzector.Z));
            }

        }
 

    }
}
