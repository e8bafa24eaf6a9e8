using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.Util;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Util;
using System.Windows.Forms;

namespace Priteza.Framework.UI.Tools.Transform
{
    /// <summary>
    /// One on-screen handle; Scale is the view scale divided by the DPI factor, so pixel sizes
    /// divided by it give model units.
    /// </summary>
    public class HotPoint
    {
        private object m_tag;
        private double m_scale = 1;
        private Point2D m_point = Point2D.Zero;
        private HotPointStates m_state = HotPointStates.Default;
        private bool m_enabled = true;

        public HotPoint(HotPointTypes type)
        {
            Type = type;
        }

        public void Update(Point2D p, double scale)
        {
            m_point = p;
            // At 144 DPI the factor is 1.5, so a view scale of 3 gives 2, and a 10-pixel handle is
            // 5 units wide.
            m_scale = scale / (Graphic2D.ScreenDpi / 96f);
        }

        public void Update(Point2D p)
        {
            m_point = p;
        }

        public void Update(double scale)
        {
            m_scale = scale / (Graphic2D.ScreenDpi / 96f);
        }

        public double Scale
        {
            get { return m_scale; }
        }

        public HotPointTypes Type
        {
            get;
            private set;
        }

        public Point2D Point
        {
            get { return m_point; }
        }

        public HotPointStates State
        {
            get { return m_state; }
            set { m_state = value; }
        }

        /// <summary>
        /// Drawn handle: 10 pixels across, a circle for rotate and shape handles and a square for
        /// the rest; center handles and a zero scale give an empty area.
        /// </summary>
        public Shape Area
        {
            get
            {
                double w;
                if (Scale == 0 || Type == HotPointTypes.Center) { return new Area(); }
                if (Type == HotPointTypes.Rotate)
                {
                    w = 10 / Scale;
                    return new Ellipse2D(Point.X - w / 2, Point.Y - w / 2, w, w);
                }
                w = 10 / Scale;
                if (Type == HotPointTypes.Shape)
                {
                    return new Ellipse2D(Point.X - w / 2, Point.Y - w / 2, w, w);
                }
                w = 10 / Scale;
                return new Rectangle2D(Point.X - w / 2, Point.Y - w / 2, w, w);
            }
        }

        /// <summary>
        /// Hit-test area, twice the drawn size so handles are easier to pick.
        /// </summary>
        public Shape CheckArea
        {
            get
            {
                double w;
                if (Scale == 0 || Type == HotPointTypes.Center) { return new GeneralPath(); }
                if (Type == HotPointTypes.Rotate)
                {
                    w = 20 / Scale;
                    return new Ellipse2D(Point.X - w / 2, Point.Y - w / 2, w, w);
                }
                if (Type == HotPointTypes.Shape)
                {
                    w = 20 / Scale;
                    return new Ellipse2D(Point.X - w / 2, Point.Y - w / 2, w, w);
                }
                w = 20 / Scale;
                return new Rectangle2D(Point.X - w / 2, Point.Y - w / 2, w, w);
            }
        }

        public object Tag
        {
            get { return m_tag; }
            set
            {
                // A null tag breaks into an attached debugger, since free-transform code casts Tag
                // to int.
                if (value == null)
                {
                    if (Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }
                }
                m_tag = value;
            }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        /// <summary>
        /// Only the four two-flag combinations count as corners.
        /// </summary>
        public bool IsCorner()
        {
            return Type == (HotPointTypes.Left | HotPointTypes.Top)
                || Type == (HotPointTypes.Left | HotPointTypes.Bottom)
                || Type == (HotPointTypes.Top | HotPointTypes.Right)
                || Type == (HotPointTypes.Right | HotPointTypes.Bottom);
        }

        public bool IsSide()
        {
            return Type == HotPointTypes.Left || Type == HotPointTypes.Right
                || Type == HotPointTypes.Top || Type == HotPointTypes.Bottom;
        }
    }

    /// <summary>
    /// Builds and positions the handles for the tool's current transform type.
    /// </summary>
    public class HotPointsManager
    {
        private readonly TransformObjectTool m_tool;
        private List<HotPoint> m_hotPoints = new System.Collections.Generic.List<HotPoint>();
        private HotPoint m_rotateHotPoint;
        public HotPointsManager(TransformObjectTool tool)
        {
            m_tool = tool;
        }

        private TransformObjectTool Tool
        {
            get { return m_tool; }
        }

        private LightConstruction ModifiedObjectEx
        {
            get { return Tool.GetModifiedObject(); }
        }

        public HotPoint Current
        {
            get;
            private set;
        }

        /// <summary>
        /// Previous and next wrap round, so the list is handled as a closed loop.
        /// </summary>
        public HotPoint PrevCurrent
        {
            get
            {
                if (Current == null) { return null; }
                if (HotPoints.Count == 0) { return null; }
                int index = HotPoints.IndexOf(Current);
                if (index < 0) { return null; }
                if (index == 0) { return HotPoints[HotPoints.Count - 1]; }
                return HotPoints[index - 1];
            }
        }

        public HotPoint NextCurrent
        {
            get
            {
                if (Current == null) { return null; }
                if (HotPoints.Count == 0) { return null; }
                int index = HotPoints.IndexOf(Current);
                if (index < 0) { return null; }
                if (index == HotPoints.Count - 1) { return HotPoints[0]; }
                return HotPoints[index + 1];
            }
        }

        public List<HotPoint> HotPoints
        {
            get { return m_hotPoints; }
        }

        public HotPoint RotateHotPoint
        {
            get { return m_rotateHotPoint; }
        }

        public void SetCurrent(HotPoint hotPoint)
        {
            Current = hotPoint;
        }

        public void SetCurrent(int index)
        {
            if (index < 0 || index >= HotPoints.Count) { throw new ArgumentOutOfRangeException("index"); }
            Current = HotPoints[index];
        }

        /// <summary>
        /// The list is cleared and rebuilt, so indexes and Current from earlier calls do not carry
        /// over.
        /// </summary>
        public void CreateHotPoints()
        {
            HotPoints.Clear();
            m_rotateHotPoint = null;

            if (Tool.TransformType == TransformTypes.Standard)
            {
                CreateStandardHotPoints();
            }
            else if (Tool.TransformType == TransformTypes.Free)
            {
                CreateFreeTransformHotPoints();
            }
            else
            {
                throw new NotSupportedException();
            }
            UpdateHotPoints();
        }

        /// <summary>
        /// The order is fixed: sides at 0 to 3 (top, right, bottom, left), corners at 4 to 7; the
        /// Enabled code below and UpdateStandardHotPoints rely on these indexes.
        /// </summary>
        private void CreateStandardHotPoints()
        {
            HotPoint hp;
            
            /*0*/
            hp = new HotPoint(HotPointTypes.Top);
            HotPoints.Add(hp);
            /*1*/
            hp = new HotPoint(HotPointTypes.Right);
            HotPoints.Add(hp);
            /*2*/
            hp = new HotPoint(HotPointTypes.Bottom);
            HotPoints.Add(hp);
            /*3*/
            hp = new HotPoint(HotPointTypes.Left);
            HotPoints.Add(hp);
            /*4*/
            hp = new HotPoint(HotPointTypes.Left | HotPointTypes.Top);
            HotPoints.Add(hp);
            /*5*/
            hp = new HotPoint(HotPointTypes.Top | HotPointTypes.Right);
            HotPoints.Add(hp);
            /*6*/
            hp = new HotPoint(HotPointTypes.Right | HotPointTypes.Bottom);
            HotPoints.Add(hp);
            /*7*/
            hp = new HotPoint(HotPointTypes.Left | HotPointTypes.Bottom);
            HotPoints.Add(hp);

            // Corners change both width and height, so losing either direction disables all four.
            if (!Tool.EnableResizeWidth)
            {
                HotPoints[1].Enabled = false;
                HotPoints[3].Enabled = false;
                HotPoints[4].Enabled = false;
                HotPoints[5].Enabled = false;
                HotPoints[6].Enabled = false;
                HotPoints[7].Enabled = false;
            }
            if (!Tool.EnableResizeHeight)
            {
                HotPoints[0].Enabled = false;
                HotPoints[2].Enabled = false;
                HotPoints[4].Enabled = false;
                HotPoints[5].Enabled = false;
                HotPoints[6].Enabled = false;
                HotPoints[7].Enabled = false;
            }
            if (!Tool.EnableResize)
            {
                HotPoints[0].Enabled = false;
                HotPoints[1].Enabled = false;
                HotPoints[2].Enabled = false;
                HotPoints[3].Enabled = false;
                HotPoints[4].Enabled = false;
                HotPoints[5].Enabled = false;
                HotPoints[6].Enabled = false;
                HotPoints[7].Enabled = false;
            }

            // The rotate handle always exists in standard mode, only disabled when rotation is not
            // allowed.
            m_rotateHotPoint = new HotPoint(HotPointTypes.Rotate);

            if (!Tool.EnableRotate)
            {
                RotateHotPoint.Enabled = false;
            }
        }

        /// <summary>
        /// One handle per face at its start point, followed by a control point or arc center
        /// handle; Tag holds the face index.
        /// </summary>
        private void CreateFreeTransformHotPoints()
        {
            double scale = Tool.View.GetScale() * Tool.View.InnerGraphicsScale;
            AffineTransform  mtx = ModifiedObjectEx.Matrix;
            foreach (LightFace face in ModifiedObjectEx.Faces)
            {
                // Faces shorter than 1 unit get no handle.
                if (face.StartPoint.DistanceSqr(face.EndPoint) < 1) { continue; }
                Point2D p = mtx.Transform(face.StartPoint);
                HotPoint hp = new HotPoint(HotPointTypes.Shape);
                hp.Tag = ModifiedObjectEx.Faces.IndexOf(face);
                hp.State = HotPointStates.Default;
                hp.Update(p, scale);
                HotPoints.Add(hp);
                QuadCurve2D quadCurve = face.Shape as QuadCurve2D;
                if (quadCurve != null)
                {
                    HotPoint hp1 = new HotPoint(HotPointTypes.Shape);
                    hp1.Tag = ModifiedObjectEx.Faces.IndexOf(face);
                    hp1.State = HotPointStates.ControlPoint;
                    hp1.Update(mtx.Transform(quadCurve.GetCtrlPt()), scale);
                    HotPoints.Add(hp1);
                }
                else
                {
                    Arc2D arc = face.Shape as Arc2D;
                    if (arc != null)
                    {
                        HotPoint hp1 = new HotPoint(HotPointTypes.Shape);
                        hp1.Tag = ModifiedObjectEx.Faces.IndexOf(face);
                        hp1.State = HotPointStates.ArcCenter;
                        hp1.Update(mtx.Transform(arc.Center), scale);
                        HotPoints.Add(hp1);
                    }
                }
            }
            m_rotateHotPoint = null;
            if (Tool.EnableRotate)
            {
                m_rotateHotPoint = new HotPoint(HotPointTypes.Rotate);
                RotateHotPoint.Update(CalculateRotatePoint(), scale);
            }
            // Current defaults to the first handle, then moves to the first handle of the first
            // selected face if one exists.
            Current = HotPoints.Count > 0 ? HotPoints[0] : null;
            if (ModifiedObjectEx.SelectedFaces.Count > 0)
            {
                int faceIndex = ModifiedObjectEx.Faces.GetFaceIndex(ModifiedObjectEx.SelectedFaces[0]);
                if (faceIndex >= 0)
                {
                    foreach (HotPoint h in HotPoints)
                    {
                        if ((int)h.Tag == faceIndex)
                        {
                            SetCurrent(h);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places the rotate handle 20 pixels out from the first vertex along the sum of the
        /// normals of its two neighbouring edges; needs at least three handles.
        /// </summary>
        private Point2D CalculateRotatePoint()
        {
            if (HotPoints.Count < 3) { return Point2D.Zero; }

            Point2D prevPoint = HotPoints[HotPoints.Count - 1].Point;
            Point2D startPoint = HotPoints[0].Point;
            Point2D endPoint = HotPoints[1].Point;
            Vector2D vec1 = new Vector2D(prevPoint, startPoint).Normal();
            Vector2D vec2 = new Vector2D(startPoint, endPoint).Normal();
            vec1.Normalize();
            vec2.Normalize();
            Vector2D p = vec1 + vec2;
            // When the normals nearly cancel, the previous edge's direction is used instead.
            if (p.LengthSqr() < 0.1) { p = new Vector2D(prevPoint, startPoint); }
            p.Normalize();
            Point2D rp = startPoint + p * 20 / HotPoints[0].Scale;
            // If that spot falls inside the object, the handle is moved to the opposite side.
            if (Tool.ModifiedObjectShape.Contains(rp))
            {
                rp = startPoint - p * 20 / HotPoints[0].Scale;
            }
            return rp;
        }

        /// <summary>
        /// Positions use the object's local box, width along X and thickness along Y, then go
        /// through its matrix.
        /// </summary>
        private void UpdateStandardHotPoints()
        {
            double width = ModifiedObjectEx.Width;
            double height = ModifiedObjectEx.Thickness;
            double x1 = 0, x2 = width, x = x1 + (x2 - x1) / 2;
            double y1 = 0, y2 = height, y = y1 + (y2 - y1) / 2;

            double scale = Tool.View.GetScale() * Tool.View.InnerGraphicsScale;

            Point2D[] srcPoints = new Point2D[8];
            srcPoints[0] = new Point2D(x, 0);
            srcPoints[1] = new Point2D(width, y);
            srcPoints[2] = new Point2D(x, height);
            srcPoints[3] = new Point2D(0, y);
            srcPoints[4] = new Point2D(0, 0);
            srcPoints[5] = new Point2D(width, 0);
            srcPoints[6] = new Point2D(width, height);
            srcPoints[7] = new Point2D(0, height);
            Point2D[] dstPoints = new Point2D[8];
            AffineTransform mtx = ModifiedObjectEx.Matrix;
            for (int i = 0; i < 8; i++) dstPoints[i] = mtx.Transform(srcPoints[i]);
            for (int i = 0; i < 8; i++)
            {
                HotPoints[i].Update(dstPoints[i], scale);
            }

            Vector2D norm = mtx.Transform(Vector2D.OrtY);
            norm.Normalize();
            // The rotate handle sits 20 pixels, DPI adjusted, beyond the top side's middle,
            // against the local Y axis.
            Point2D rp = mtx.Transform(srcPoints[0]) - norm * DpiCompensateHelper.CompensateDpi(20) / scale;
            RotateHotPoint.Update(rp, scale);
        }

        private void UpdateFreetransformHotPoints()
        {
            AffineTransform mtx = ModifiedObjectEx.Matrix;
            double scale = Tool.View.GetScale() * Tool.View.InnerGraphicsScale;
            foreach (HotPoint hp in HotPoints)
            {
                // Tag must hold a valid face index; the faces must not have changed since the
                // handles were built.
                LightFace face = ModifiedObjectEx.Faces[(int)hp.Tag];
                Point2D p;
                switch (hp.State)
                {
                    case HotPointStates.Default:
                        p = mtx.Transform(face.StartPoint);
                        break;
                    case HotPointStates.ControlPoint:
                        QuadCurve2D quadCurve = (QuadCurve2D)face.Shape;
                        p = mtx.Transform(quadCurve.GetCtrlPt());
                        break;
                    case HotPointStates.ArcCenter:
                        Arc2D arc = (Arc2D)face.Shape;
                        p = mtx.Transform(arc.Center);
                        break;
                    default:
                        throw new NotSupportedException();
                }

                if (hp.State == HotPointStates.Default)
                {
                    p = mtx.Transform(face.StartPoint);
                }
                else if (hp.State == HotPointStates.ControlPoint)
                {
                    QuadCurve2D quadCurve = (QuadCurve2D)face.Shape;
                    p = mtx.Transform(new Point2D(quadCurve.CtrlX, quadCurve.CtrlY));
                }
                hp.Update(p, scale);
            }
            if (RotateHotPoint != null)
            {
                RotateHotPoint.Update(CalculateRotatePoint(), scale);
            }
        }

        public void UpdateHotPoints()
        {
            if (Tool.TransformType == TransformTypes.Standard)
            {
                UpdateStandardHotPoints();
            } 
            else if (Tool.TransformType == TransformTypes.Free)
            {
                UpdateFreetransformHotPoints();
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        public void SetSelectedHotPoint(int faceIndex)
        {
            foreach (HotPoint h in HotPoints)
            {
                if ((int)h.Tag != faceIndex) { continue; }
                SetCurrent(h);
                break;
            }
        }

        /// <summary>
        /// Fails when two vertex handles lie closer than about 5.5 units (squared distance under
        /// 30); control points are skipped entirely, arc centers only as the second handle.
        /// </summary>
        public bool CheckCorectness()
        {
            UpdateHotPoints();
            for (int i = 0; i < HotPoints.Count; i++)
            {
                var hp1 = HotPoints[i];
                if (hp1.State == HotPointStates.ControlPoint) { continue; }
                for (int j = i + 1; j < HotPoints.Count; j++)
                {
                    var hp2 = HotPoints[j];
                    if (hp2.State == HotPointStates.ControlPoint || hp2.State == HotPointStates.ArcCenter) { continue; }
                    if (hp1.Point.DistanceSqr(hp2.Point) < 30)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only corners have an opposite handle; sides and rotate give NaN.
        /// </summary>
        public Point2D GetOppositeHotPoint(HotPoint hp)
        {
            if (hp.Type == HotPointTypes.Top || hp.Type == HotPointTypes.Left
                || hp.Type == HotPointTypes.Right || hp.Type == HotPointTypes.Bottom
                || hp.Type == HotPointTypes.Rotate)
            {
                return Point2D.NaN;
            }
            // Rotate is used as a temporary bit so the flags can be joined, and is cleared again
            // by the XOR below.
            HotPointTypes oppositeType = HotPointTypes.Rotate;
            if ((hp.Type & HotPointTypes.Left) == HotPointTypes.Left)
            {
                oppositeType |= HotPointTypes.Right;
            }
            if ((hp.Type & HotPointTypes.Right) == HotPointTypes.Right)
            {
                oppositeType |= HotPointTypes.Left;
            }
            if ((hp.Type & HotPointTypes.Top) == HotPointTypes.Top)
            {
                oppositeType |= HotPointTypes.Bottom;
            }
            if ((hp.Type & HotPointTypes.Bottom) == HotPointTypes.Bottom)
            {
                oppositeType |= HotPointTypes.Top;
            }
            oppositeType = oppositeType ^ HotPointTypes.Rotate;
            foreach (HotPoint h in HotPoints)
            {
                if (h == hp) { continue; }
                if (h.Type == oppositeType) { return h.Point; }
            }
            return Point2D.NaN;
        }

        public HotPoint GetHotPoint(HotPointTypes hpType)
        {
            return HotPoints.FirstOrDefault(a => a.Type == hpType);
        }
    }
}
