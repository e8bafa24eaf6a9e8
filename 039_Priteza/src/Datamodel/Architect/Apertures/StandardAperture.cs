/*
 * Defines the abstract base for opaque flat apertures with frames, cross beams, filling, a sill
 * and movable parts such as sashes, and handles their settings, copying and serialization.
 * ConstructsElements builds the outer frame, inner frame, cross beams and filling from Shape,
 * BasePlane and the frame widths, then calls ConstructConnectors. HingesPoint turns
 * OpeningDirection and HingesDirection into one of the four inner or outer corner points.
 * GetOpeningContourPoints rotates from that point by the first part's angle to trace the swing.
 * The movable parts list is written as numbered entries and read back the same way. The frame
 * objects and connectors are not serialized and must be built again after loading.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Area = Priteza.Geom2D.Shapes.Area;
using Point2D = Priteza.Geom2D.Point2D;
using Vector2D = Priteza.Geom2D.Vector2D;

namespace Priteza.Datamodel.Architect.Apertures
{
	/// <summary>
	/// Базовый непрозрачный плоскопланарный проем.
	/// </summary>
	[Serializable]
	public abstract class StandardAperture : FrameAperture, ISupportTransformableParts, ISupportSchematicPresentation,
																	 ICloneable
	{
		/// <summary>
		/// Sets CopyHandleParameters to true once, before the type is first used. CopyParameters
		/// reads this flag.
		/// </summary>
		static StandardAperture()
		{
			CopyHandleParameters = true;
		}

		/// <summary>
		/// Not serialized. It stays null after deserialization until ConstructConnectors runs
		/// again.
		/// </summary>
		[NonSerialized]
		private List<ApertureConnector> m_connectors;

		/// <summary>
		///	Подвижные элементы проема (дверные створки, ставни).
		/// </summary>
		private readonly TransformableGeometryList m_transformableParts = new TransformableGeometryList();

		/// <summary>
		/// Убранные подвижные элементы.
		/// </summary>
		private readonly List<TransformableGeometry> m_removedTransformableParts = new List<TransformableGeometry>();

		/// <summary>
		/// Положение ручки окна.
		/// </summary>
		private WindowHandlePositions m_handlePosition;

		private bool m_connectorsEnabled = true;

		protected const string STANDARD_SETTINGS = "Standard settings";
		private bool m_crossBeamsEnable;
		private HingesDirections m_hingesDirection = HingesDirections.Left;
		private uint m_horizontalBeamCount = 2;

		private double m_horizontalBeamThickness = 20;
		private double m_horizontalBeamWidth = 25;

		private OpeningDirections m_openingDirection = OpeningDirections.Inside;

		/// <summary>
		/// The frame, filling and cross beam objects below are not serialized. Only
		/// ConstructsElements assigns them, so the protected getters return null until it has run.
		/// </summary>
		[NonSerialized] private FrameFilling m_frameFilling;
		[NonSerialized] private CrossBeams m_crossBeams;
		[NonSerialized] private Frame m_outerFrame;

		[NonSerialized] private Frame m_innerFrame;

		private uint m_verticalBeamCount = 2;
		private double m_verticalBeamThickness = 20;
		private double m_verticalBeamWidth = 15;
		private bool m_sillEnabled;
		private string m_sillTextureName = String.Empty;
		private double m_sillHeight = 10;

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		protected StandardAperture(Shape shape, OpeningDirections openingDirection = OpeningDirections.Outside) : base(shape)
		{
			// The constructor argument defaults to Outside and always overwrites the Inside field
			// initializer.
			m_openingDirection = openingDirection;
			InnerFrameTextureName = ApertureConstructor.WindowInnerFrameTextureName;
			OuterFrameTextureName = ApertureConstructor.WindowOuterFrameTextureName;
			FillingTextureName = ApertureConstructor.WindowFillingTextureName;
			SillTextureName = ApertureConstructor.WindowSillTextureName;

			// Both beam thicknesses are taken from InnerFrameThickness once, at construction. For
			// example, a thickness of 60 gives beams 59 thick. Later changes to
			// InnerFrameThickness do not update them.
			HorizontalBeamThickness = InnerFrameThickness - 1; // Поправка архитекторов.
			VerticalBeamThickness = InnerFrameThickness - 1; // Поправка архитекторов.
		}

		public abstract void UpdateSchematic();

		public abstract List<ApertureSchematicPresentation> GetSchematicGeometryOnWall();

		public abstract List<ApertureSchematicPresentation> GetSchematicGeometryOnFloor();

		public abstract List<ApertureSchematicPresentation> GetTransformableSchematicGeometryOnFloor();

		///<summary>
		/// Возвращает основной материал из которого выполнена геометрия.
		/// Для однородных элементов это - материал целиком, для композитных - насколько возможно
		/// важный материал, несущий функциональную нагрузку.
		///</summary>
		///<returns>Основной материал.</returns>
		public virtual Material GetMainMaterial()
		{
			return null;
		}

		/// <summary>
		/// Устанавливает основной материал из которого выполнена геометрия.
		/// Для однородных элементов это - материал целиком, для композитных - насколько возможно
		/// важный материал, несущий функциональную нагрузку. Поддерживается не всеми объектами.
		///</summary>
		///<param name="material">Основной материал.</param>
		public virtual void SetMainMaterial(Material material)
		{
		}

		/// <summary>
		/// Флаг видимости объекта.
		/// </summary>
		public override bool Visible
		{
			get { return base.Visible; }
			set
			{
				// Movable parts are kept outside Object3D, so visibility is passed to each of them
				// as well.
				base.Visible = value;
				foreach (TransformableGeometry part in TransformableParts)
				{
					part.Visible = value;
				}
			}
		}

		/// <summary>
		/// Геометрия элемента в базовой системе координат.
		/// </summary>
		/// <returns>Геометрия в базовой системе.</returns>
		public override Object3D GetFullGeometry()
		{
			// The removed parts list is cleared before subclasses refresh the part angles in
			// UpdateTransformableParts, so it only holds removals from this pass.
			RemovedTransformableParts.Clear();

			UpdateTransformableParts();

			// The result groups the static geometry first, followed by each movable part's
			// geometry in list order.
			Object3DGroup result = new Object3DGroup();
			result.Children.Add(Object3D);

			foreach (TransformableGeometry part in TransformableParts)
			{
				result.Children.Add(part.Geometry);
			}

			return result;
		}

/// <summary>
/// Обновить углы подвижных частей.
/// </summary>
public virtual void UpdateTransformableParts()
		{
		}

		/// <summary>
		/// Углы поднятия подвижных деталей.
		/// </summary>
		/// <returns></returns>
		public double[] GetTransformablePartAngles()
		{
			// The query casts each part to RotatableGeometry, so a part of any other type throws
			// InvalidCastException. Angles are returned as absolute values in list order.
			return (from RotatableGeometry part in TransformableParts select Math.Abs(part.Angle)).ToArray();
		}

		/// <summary>
		/// Контур проема с учетом открытия подвижных створок
		/// </summary>
		/// <returns></returns>
		/// <remarks>
		/// Item1 - начальная точка стены проема
		/// Item2 - конечная точка стены проема
		/// Item3 - новый контур проема, что-то типа дуги открылки
		/// Item4 - not implemented, точка поднятия полотна до окончания прорезки
		/// Item5 - откуда открываем (1 = наружу, -1 = внутрь)
		/// </remarks>
		public virtual List<Tuple<Point2D, Point2D, Point2D, Point2D, double>> GetOpeningContourPoints()
		{
			List<Tuple<Point2D, Point2D, Point2D, Point2D, double>> tuples = new List<Tuple<Point2D, Point2D, Point2D, Point2D, double>>();
			// pStart is the corner on the same side as the hinge, at the opposite end. If the
			// hinge point matches none of the four corners, pStart stays at Point2D.Zero.
			Point2D hp = HingesPoint;
			Point2D pStart = Point2D.Zero;
			if (hp == InnerStartPoint)
				pStart = InnerEndPoint;
			else if (hp == InnerEndPoint)
				pStart = InnerStartPoint;
			else if (hp == OuterStartPoint)
				pStart = OuterEndPoint;
			else if (hp == OuterEndPoint)
				pStart = OuterStartPoint;
			// The sign flips once for Outside and once for Left. Inside with Left gives -1, Inside
			// with Right gives 1, Outside with Left gives 1, and Outside with Right gives -1.
			double rotDir = 1;
			if (OpeningDirection == OpeningDirections.Outside)
				rotDir *= -1;
			if (HingesDirection == HingesDirections.Left)
				rotDir *= -1;
			Point2D pEnd = pStart;
			double[] angles = GetTransformablePartAngles();
			// Only the first part's angle is used. For example, with an angle of 30 and rotDir -1,
			// the hinge-to-pStart vector is rotated by 30*π/180*1, about 0.5236 radians. With no
			// parts, pEnd equals pStart.
			if (angles.Length != 0)
				pEnd = hp + new Vector2D(hp, pEnd).Rotate(angles[0] * Math.PI / 180 * (-rotDir));
			// The tuple holds the hinge point, the closed-leaf end, the rotated end, NaN as the
			// fourth point, and rotDir. The list always holds exactly one entry.
			tuples.Add(new Tuple<Point2D, Point2D, Point2D, Point2D, double>(hp, pStart, pEnd, Point2D.NaN, rotDir));

			return tuples;
		}
		///<summary>
		///	Подвижные элементы проема (дверные створки, ставни).
		///</summary>
		public TransformableGeometryList TransformableParts
		{
			get
			{
				if (m_transformableParts == null)
					ConstructGeometry();
				return m_transformableParts;
			}
		}

		/// <summary>
		/// Filled by subclasses during UpdateTransformableParts. GetFullGeometry empties it at the
		/// start of every call.
		/// </summary>
		public List<TransformableGeometry> RemovedTransformableParts
		{
			get { return m_removedTransformableParts; }
		}

		public List<ApertureConnector> Connectors
		{
			get { return m_connectors; }
			set { m_connectors = value; }
		}

		public bool ConnectorsEnabled
		{
			get { return m_connectorsEnabled; }
			set { m_connectorsEnabled = value; }
		}

		/// <summary>
		/// Тип элемента.
		/// </summary>
		public override ApertureTypes Type
		{
			get { return ApertureTypes.StandardAperture; }
		}

		/// <summary>
		///	Положение ручки окна.
		/// </summary>
		public WindowHandlePositions HandlePosition
		{
			get { return m_handlePosition; }
			set { m_handlePosition = value; }
		}

		/// <summary>
		/// 	Направление открывания проема.
		/// </summary>
		[Category(STANDARD_SETTINGS)]
		public OpeningDirections OpeningDirection
		{
			get { return m_openingDirection; }
			set
			{
				// Changing the direction puts every movable part back into its initial state, so
				// stale opening angles are not kept.
				m_openingDirection = value; OnSetOpeningDirection();
			}
		}

		/// <summary>
		/// Направление петелей
		/// </summary>
		[Category(STANDARD_SETTINGS)]
		public virtual HingesDirections HingesDirection
		{
			get { return m_hingesDirection; }
			set
			{
				// Subclasses can lock the hinge side. A set call is then ignored without error,
				// and the parts are not reset.
				if (!CanHingesBeChanged())
				{
					return;
				}
				m_hingesDirection = value;
				OnSetHingesDirection();
			}
		}

		protected virtual bool CanHingesBeChanged()
		{
			return true;
		}

		/// <summary>
		////	Выполнять ли прорезку проема крестовинами
		/// </summary>
		[Category(STANDARD_SETTINGS)]
		public bool CrossBeamsEnable
		{
			get
			{
				// With zero vertical and zero horizontal beams this returns false, whatever the
				// stored flag holds.
				if(VerticalBeamCount == 0 && HorizontalBeamCount == 0)
				{
					return false;
				}
				return m_crossBeamsEnable;
			}
			set { m_crossBeamsEnable = value; }
		}

		/// <summary>
		/// 	Количество вертикальных крестовин.
		/// </summary>
		[Category(STANDARD_SETTINGS)]
		public uint VerticalBeamCount
		{
			get { return m_verticalBeamCount; }
			set { m_verticalBeamCount = value; }
		}

		/// <summary>
		/// Ширина вертикальных крестовин.
		/// </summary>
		[Category(STANDARD_SETTINGS)]
		public double VerticalBeamWidth
		{
			get { return m_verticalBeamWidth; }
			set { m_verticalBeamWidth = value; }
		}

		/// <summary>
		/// Толщина вертикальных крестовин.
		/// </summary>
		[Category(STANDARD_SETTINGS)]
		public double VerticalBeamThickness
		{
			get { return m_verticalBeamThickness; }
			set { m_verticalBeamThickness = value; }
		}

		/// <summary>
		/// Количество горизонтальных крестовин.
		/// </summary>
		[Category(STANDARD_SETTINGS)]
		public uint HorizontalBeamCount
		{
			get { return m_horizontalBeamCount; }
			set { m_horizontalBeamCount = value; }
		}

		/// <summary>
		/// Ширина горизонтальных крестовин.
		/// </summary>
		[Category(STANDARD_SETTINGS)]
		public double HorizontalBeamWidth
		{
			get { return m_horizontalBeamWidth; }
			set { m_horizontalBeamWidth = value; }
		}

		/// <summary>
		/// Толщина горизонтальных крестовин.
		/// </summary>
		[Category(STANDARD_SETTINGS)]
		public double HorizontalBeamThickness
		{
			get { return m_horizontalBeamThickness; }
			set { m_horizontalBeamThickness = value; }
		}

		protected FrameFilling FrameFilling
		{
			get { return m_frameFilling; }
		}

		protected CrossBeams CrossBeams
		{
			get { return m_crossBeams; }
		}

		protected Frame OuterFrame
		{
			get { return m_outerFrame; }
		}

		protected Frame InnerFrame
		{
			get { return m_innerFrame; }
		}

		/// <summary>
		/// Контур внутренней рамы
		/// </summary>
		protected Area InnerFrameShape
		{
			get
			{
				Area shape = Shape;
				double outerW = OuterFrameWidth;
				// The outer frame band is cut away by moving the contour inward by
				// OuterFrameWidth. Without an outer frame, the raw Shape is returned.
				return OuterFrameEnable ? ShapeScaler.ScaleShapeProtected(shape, -outerW, false).CleanShape() : shape;
			}
		}

		/// <summary>
		/// Контур заполнения проема, сырой графикой.
		/// </summary>
		protected Area FillingShape
		{
			get
			{
				// The contour is cloned so that the insets do not change Shape. Each enabled frame
				// moves it inward in turn. For example, an outer width of 60 and an inner width of
				// 50 give a total inset of 110.
				Area shape = Shape.Clone();
				if (OuterFrameEnable)
					shape = ShapeScaler.ScaleShapeProtected(shape, -OuterFrameWidth);
				if (InnerFrameEnable)
					shape = ShapeScaler.ScaleShapeProtected(shape, -InnerFrameWidth);
				return shape;
			}
		}
		
		/// <summary>
		/// Возвращает контур прозрачных частей проема.
		/// </summary>
		/// <returns>Контур прозрачных частей проема.</returns>
		public override List<Shape> GetTransparentShapes()
		{
			// The transparent part is the whole filling contour, before any split by cross beams.
			return new List<Shape>{FillingShape};
		}

		protected List<Shape> GetShapeWithCrossBeams(Shape shape)
		{
			// Without an inner frame, or with cross beams switched off or both counts zero, the
			// shape is returned undivided as a single item.
			if (!InnerFrameEnable || !CrossBeamsEnable)
			{
				return new List<Shape>{shape};
			}
			if(VerticalBeamCount == 0 && HorizontalBeamCount == 0)
			{
				return new List<Shape>{shape};
			}

			// Only the bounding box is used, so the panes are always axis-aligned rectangles, even
			// for a non-rectangular shape.
			Rectangle2D rect = shape.GetBounds();

			// Each pane size is the bounds minus the total beam width, divided by the number of
			// panes. For example, a width of 1000 with 2 vertical beams of width 15 gives
			// (1000-30)/3 = 323.33.
			double width = (VerticalBeamCount == 0) ? rect.Width : (rect.Width - VerticalBeamCount * VerticalBeamWidth) / (VerticalBeamCount + 1);
			double height = (HorizontalBeamCount == 0) ? rect.Height : (rect.Height - HorizontalBeamCount * HorizontalBeamWidth) / (HorizontalBeamCount + 1);

			List<Shape> res = new List<Shape>();

			// Panes are laid out column by column. Each step moves by one pane plus one beam.
			// Continuing the example, columns start at X, X+338.33 and X+676.67. Two horizontal
			// beams give 3×3 = 9 rectangles.
			for (int i = 0; i < VerticalBeamCount + 1; i++)
			{
				double x = rect.X + (width + VerticalBeamWidth) * i;
				for (int j = 0; j < HorizontalBeamCount + 1; j++)
				{
					res.Add(new Rectangle2D(x, rect.Y + (height + HorizontalBeamWidth) * j, width, height));
				}
			}
			return res;
		}

		public Point2D HingesPoint
		{
			get
			{
				Point2D innerStart = InnerStartPoint;
				Point2D innerEnd = InnerEndPoint;
				Point2D outerStart = OuterStartPoint;
				Point2D outerEnd = OuterEndPoint;

				// Opening inward puts the hinge on the outer side, and opening outward puts it on
				// the inner side. Left hinges use the end point, and any other value uses the
				// start point.
				if (OpeningDirection == OpeningDirections.Inside)
				{
					return HingesDirection == HingesDirections.Left ? outerEnd : outerStart;
				}
				if (OpeningDirection == OpeningDirections.Outside)
				{
					return HingesDirection == HingesDirections.Left ? innerEnd : innerStart;
				}
				// Any OpeningDirection other than Inside or Outside throws.
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Наличие отлива.
		/// </summary>
		public bool SillEnabled
		{
			get { return m_sillEnabled; }
			set { m_sillEnabled = value; }
		}
		/// <summary>
		/// Имя текстуры отлива
		/// </summary>
		[Category("Base settings")]
		public string SillTextureName
		{
			get { return m_sillTextureName; }
			set { m_sillTextureName = value; }
		}

		/// <summary>
		/// Высота отлива относительно пола комнаты.
		/// </summary>
		[Category("Base settings")]
		public double SillHeight
		{
			get { return m_sillHeight; }
			set { m_sillHeight = value; }
		}

		/// <summary>
		///	Копирование ручки окна, в случае копирования.
		///	Инициализировано в True. Вызовы готовых методов копирования проемов
		///	(например клонирование) сбрасывают флаг в True.
		/// </summary>
		public static bool CopyHandleParameters
		{
			get; set;
		}

		/// <summary>
		/// Создает элементы окна, общие для всех геометрий
		/// (проем, оконный блок и т.п.)
		/// </summary>
		protected virtual void ConstructsElements()
		{
			// Внешние элементы рамы.
			m_outerFrame = new Frame(Shape, BasePlane, Location);
			OuterFrame.FrameThickness = OuterFrameThickness;
			OuterFrame.FrameWidth = OuterFrameWidth;
			OuterFrame.TextureName = OuterFrameTextureName;

			// Внутренние элементы рамы.
			// Сдвигаем на половину толщины, внутренняя рама делится пополам в локальной системе координат. 
			// Также учитывается сдвиг внутренней рамы от внешней рамы на толщину внешней рамы.
			double innerShift = (Owner is RoomCeil ? ~OpeningDirection : OpeningDirection) == OpeningDirections.Inside ? -OuterFrameThickness / 2 : OuterFrameThickness / 2;
			Plane innerFramePlane = BasePlane.Clone();
			innerFramePlane.BasePoint += BasePlane.Normal * innerShift;
			m_innerFrame = new Frame(InnerFrameShape, innerFramePlane, Location)
			{
				TextureName = "DoorWindow\\Wood2.jpg"
			};
			InnerFrame.FrameThickness = InnerFrameThickness;
			InnerFrame.FrameWidth = InnerFrameWidth;
			InnerFrame.TextureName = InnerFrameTextureName;

			// Крестовины рамы.
			double beamOffset = 0;
			// The beam offset is the sum of the enabled frame widths, so the beams start where the
			// filling starts.
			if (OuterFrameEnable)
			{
				beamOffset += OuterFrameWidth;
			}
			if (InnerFrameEnable)
			{
				beamOffset += InnerFrameWidth;
			}
			// Cross beams and filling share the inner frame's shifted plane, so they sit at the
			// same depth as the inner frame.
			m_crossBeams = new CrossBeams(Shape, innerFramePlane, Location, beamOffset);
			CrossBeams.VerticalBeamCount = VerticalBeamCount;
			CrossBeams.VerticalBeamWidth = VerticalBeamWidth;
			CrossBeams.VerticalBeamThickness = VerticalBeamThickness;
			CrossBeams.HorizontalBeamCount = HorizontalBeamCount;
			CrossBeams.HorizontalBeamWidth = HorizontalBeamWidth;
			CrossBeams.HorizontalBeamThickness = HorizontalBeamThickness;
			CrossBeams.TextureName = InnerFrameTextureName;
			

			// Заполнение рамы.
			m_frameFilling = new FrameFilling(FillingShape, innerFramePlane, Location);
			FrameFilling.FillingThickness = FillingThickness;
			FrameFilling.FillingTransparency = FillingTransparency;
			FrameFilling.TextureName = FillingTextureName;

			// Коннекторы
			ConstructConnectors();
		}

		protected virtual void ConstructConnectors()
		{
			// The list is replaced before the BasePlane check. With no base plane, the result is
			// an empty list rather than the previous connectors.
			Connectors = new List<ApertureConnector>();
			if (BasePlane == null)
			{
				return;
			}
			// A bottom handle places two connectors side by side near the top edge. Otherwise two
			// connectors are placed one above the other near the edge opposite the hinges.
			bool isBottomHandle = HandlePosition == WindowHandlePositions.Bottom;
			Plane conPlane = isBottomHandle ?
				new Plane(BasePlane.BasePoint, BasePlane.OrtX) :
				new Plane(BasePlane.BasePoint, BasePlane.OrtY);
			// соединители на окно ориентированы всегда внутрь
			double shift = OuterFrameThickness / 2 + 5;
			// Same ceiling flip as in ConstructsElements. The connectors are moved to the side
			// opposite the inner frame shift, half the outer frame thickness plus 5 away.
			if ((Owner is RoomCeil ? ~OpeningDirection : OpeningDirection) == OpeningDirections.Inside)
			{
				shift *= -1;
			}
			conPlane.BasePoint += BasePlane.Normal * shift;
			Rectangle2D rect = Shape.GetBounds();
			// A quarter of the bounds width. For example, a width of 1200 gives 300, so the bottom
			// connectors land at MinX+300 and MinX+900, which is 25% and 75% across.
			double offsetBetweenHandles = 25 * rect.Width / 100;
			Plane con;
			if (isBottomHandle)
			{
				conPlane.BasePoint += BasePlane.OrtX * (rect.MinX + offsetBetweenHandles);
			}
			else
			{
				// For side connectors the x position sits 5 outside the outer frame band. With
				// Left hinges it is taken from MaxX, otherwise from MinX.
				double cur = rect.MinX + OuterFrameWidth - 5;
				if (HingesDirection == HingesDirections.Left)
				{
					cur = rect.MaxX - OuterFrameWidth + 5;
				}
				conPlane.BasePoint += BasePlane.OrtX * cur;
			}
			// For a bottom handle, the height is Height minus the outer frame width plus 5,
			// measured along the normal of a plane built from OrtY.
			if (isBottomHandle)
			{
				Plane p1 = new Plane(BasePlane.BasePoint, BasePlane.OrtY);
				conPlane.BasePoint += p1.Normal * (rect.MinY + Height - OuterFrameWidth + 5);
			}
			else
			{
				// For side connectors, the first one sits 200 below the top along the connector
				// plane's normal. For example, MinY 0 and Height 1500 give 1300.
				conPlane.BasePoint += conPlane.Normal * (rect.MinY + Height - 200);
			}
			Connectors.Add(new ApertureConnector(conPlane, 10, 40));

			// The second connector starts as a copy of the first, so it keeps the same depth shift
			// and x position.
			con = conPlane.Clone();
			if (isBottomHandle)
			{
				con.BasePoint += BasePlane.OrtX * (2 * offsetBetweenHandles);
			}
			else
			{
				// The top offset is undone and replaced by 200 above MinY. With the numbers above,
				// the second side connector ends at 200.
				con.BasePoint -= con.Normal * (rect.MinY + Height - 200);
				con.BasePoint += con.Normal * (rect.MinY + 200);
			}
			Connectors.Add(new ApertureConnector(con, 10, 40));
		}

		private void OnSetOpeningDirection()
		{
			RestoreTransformableInitialState();
		}

		private void OnSetHingesDirection()
		{
			RestoreTransformableInitialState();
		}

		private void RestoreTransformableInitialState()
		{
			// Used by both direction setters. Reading TransformableParts can trigger
			// ConstructGeometry when the list is null.
			foreach (TransformableGeometry transformablePart in TransformableParts)
			{
				transformablePart.RestoreInitialState();
			}
		}

		public override void ConstructGeometry()
		{
		}

		public override Aperture Copy()
		{
			// Handle and hinge fields are always copied here, whatever CopyHandleParameters holds.
			StandardAperture res = (StandardAperture)base.Copy();
			res.m_connectorsEnabled = m_connectorsEnabled;
			res.m_crossBeamsEnable = m_crossBeamsEnable;
			res.m_hingesDirection = m_hingesDirection;
			res.m_horizontalBeamCount = m_horizontalBeamCount;
			res.m_horizontalBeamThickness = m_horizontalBeamThickness;
			res.m_horizontalBeamWidth = m_horizontalBeamWidth;
			res.m_openingDirection = m_openingDirection;
			res.m_verticalBeamCount = m_verticalBeamCount;
			res.m_verticalBeamThickness = m_verticalBeamThickness;
			res.m_verticalBeamWidth = m_verticalBeamWidth;
			res.m_handlePosition = m_handlePosition;
			res.m_sillEnabled = m_sillEnabled;
			res.m_sillTextureName = m_sillTextureName;
			res.m_sillHeight = m_sillHeight;
			res.m_openingDirection = m_openingDirection;


			return res;
		}

		public override void CopyParameters(Aperture aperture)
		{
			base.CopyParameters(aperture);
			StandardAperture str = aperture as StandardAperture;
			if (str == null)
			{
				return;
			}
			// Values flow from this instance into the given aperture. An aperture that is not a
			// StandardAperture only receives the base parameters.
			str.m_connectorsEnabled = m_connectorsEnabled;
			str.m_crossBeamsEnable = m_crossBeamsEnable;
			str.m_horizontalBeamCount = m_horizontalBeamCount;
			str.m_horizontalBeamThickness = m_horizontalBeamThickness;
			str.m_horizontalBeamWidth = m_horizontalBeamWidth;

			// When the static flag is false, the target keeps its own opening direction, handle
			// position and hinge side.
			if (StandardAperture.CopyHandleParameters)
			{
				str.m_openingDirection = m_openingDirection;
				str.m_handlePosition = m_handlePosition;
				str.m_hingesDirection = m_hingesDirection;
			}

			str.m_verticalBeamCount = m_verticalBeamCount;
			str.m_verticalBeamThickness = m_verticalBeamThickness;
			str.m_verticalBeamWidth = m_verticalBeamWidth;
			str.m_sillEnabled = m_sillEnabled;
			str.m_sillTextureName = m_sillTextureName;
			str.m_sillHeight = m_sillHeight;
		}

		protected StandardAperture(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// These entries are read without defaults, so each must be present in the stream.
			m_connectorsEnabled = info.GetBoolean("m_connectorsEnabled");
			m_crossBeamsEnable = info.GetBoolean("m_crossBeamsEnable");

			m_hingesDirection = (HingesDirections)info.GetValue("m_hingesDirection", typeof(HingesDirections));
			m_horizontalBeamCount = info.GetUInt32("m_horizontalBeamCount");
			m_horizontalBeamThickness = info.GetDouble("m_horizontalBeamThickness");
			m_horizontalBeamWidth = info.GetDouble("m_horizontalBeamWidth");
			m_openingDirection = (OpeningDirections)info.GetValue("m_openingDirection", typeof(OpeningDirections));
			m_verticalBeamCount = info.GetUInt32("m_verticalBeamCount");
			m_verticalBeamThickness = info.GetDouble("m_verticalBeamThickness");
			m_verticalBeamWidth = info.GetDouble("m_verticalBeamWidth");

			// The handle and sill entries are read through SerializationInfoEx, with a default
			// given for each one.
			SerializationInfoEx infoEx = new SerializationInfoEx(info);
			m_handlePosition = infoEx.GetValue("m_handlePosition", WindowHandlePositions.Left);

			m_sillEnabled = infoEx.GetValue("m_sillEnabled", false);
			m_sillHeight = infoEx.GetValue("m_sillHeight", 10.0);
			m_sillTextureName = infoEx.GetValue("m_sillTextureName", ApertureConstructor.WindowSillTextureName);

			// Проверка существований живых объектов на сериализацию для совместимости.
			int count = 1;
			// The parts list is rebuilt from this stream.
			m_transformableParts = new TransformableGeometryList();
			// Entries are numbered from 1, and reading stops at the first missing number. A null
			// part is skipped, but counting goes on past it.
			while (infoEx.ContainsEntry("m_transformablePart" + count))
			{
				TransformableGeometry part = infoEx.GetValue<TransformableGeometry>("m_transformablePart" + count);
				if (part != null)
				{
					m_transformableParts.Add(part);
					// Only parts without a parent are attached to this aperture. A part that
					// already has a parent keeps it.
					if (part.Parent == null)
					{
						part.SetParent(this);
					}
				}
				count++;
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			// The keys here must match those read in the deserialization constructor.
			info.AddValue("m_connectorsEnabled", m_connectorsEnabled);
			info.AddValue("m_crossBeamsEnable", m_crossBeamsEnable);
			info.AddValue("m_hingesDirection", m_hingesDirection);
			info.AddValue("m_horizontalBeamCount", m_horizontalBeamCount);
			info.AddValue("m_horizontalBeamThickness", m_horizontalBeamThickness);
			info.AddValue("m_horizontalBeamWidth", m_horizontalBeamWidth);
			info.AddValue("m_openingDirection", m_openingDirection);
			info.AddValue("m_verticalBeamCount", m_verticalBeamCount);
			info.AddValue("m_verticalBeamThickness", m_verticalBeamThickness);
			info.AddValue("m_verticalBeamWidth", m_verticalBeamWidth);
			info.AddValue("m_handlePosition", m_handlePosition);
			info.AddValue("m_sillEnabled", m_sillEnabled);
			info.AddValue("m_sillHeight", m_sillHeight);
			info.AddValue("m_sillTextureName", m_sillTextureName);

			// With SeparateSerialization set, no parts are written, and the reading loop then
			// finds an empty list. The keys are 1-based to match the reader's counter.
			if (!SeparateSerialization)
			{
				for (int i = 0; i < TransformableParts.Count; i++)
				{
					info.AddValue("m_transformablePart" + (i + 1), TransformableParts[i]);
				}
			}
		}

		/// <summary>
		/// Конструктор копирования.
		/// </summary>
		/// <param name="s">Исходный объект.</param>
		/// <param name="mapDict">Словарь пар "Оригинал-Копия".</param>
		protected StandardAperture(StandardAperture s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_connectorsEnabled = s.m_connectorsEnabled;
			m_crossBeamsEnable = s.m_crossBeamsEnable;
			m_hingesDirection = s.m_hingesDirection;
			m_horizontalBeamCount = s.m_horizontalBeamCount;
			m_horizontalBeamThickness = s.m_horizontalBeamThickness;
			m_horizontalBeamWidth = s.m_horizontalBeamWidth;
			m_openingDirection = s.m_openingDirection;
			m_verticalBeamCount = s.m_verticalBeamCount;
			m_verticalBeamThickness = s.m_verticalBeamThickness;
			m_verticalBeamWidth = s.m_verticalBeamWidth;
			m_handlePosition = s.m_handlePosition;
			m_sillEnabled = s.m_sillEnabled;
			m_sillHeight = s.m_sillHeight;
			m_sillTextureName = s.m_sillTextureName;

			// Each part is deep-cloned through mapDict, so shared references map to the same
			// copies across the whole clone.
			m_transformableParts = new TransformableGeometryList();
			foreach (TransformableGeometry tPart in s.m_transformableParts)
			{
				m_transformableParts.Add((TransformableGeometry)tPart.DeepClone(mapDict));
			}
		}

		public object Clone()
		{
			// Clone goes through Copy, which always copies the handle and hinge fields.
			return Copy();
		}

	}
}
