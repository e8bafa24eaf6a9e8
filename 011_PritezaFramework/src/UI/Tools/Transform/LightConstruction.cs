using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Util;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.UI.Tools.Transform
{
	/// <summary>
	/// LightConstruction - класс, который представляет определенный набор линий или кривых,
	/// соединенных друг с другом и применяемых, как правило, на протяжении всего процесса архитектурного
	/// проектирования. Обычно, этот класс используется для возможного внесения изменений в конструкции, ко-
	/// торые уже были ранее созданы. Класс содержит в себе набор объектов LFace, чаще всего реализуемые в об-
	/// ъекте LightFaceCollection. LightConstruction является весьма легким по размеру объектом (в отличии,
	/// например, от объекта Construction) и удобен для использования в многочисленных манипуляциях, которые необходимо
	/// произвести над объектами подобного типа, так как является родной и наиболее функциональной составляющей
	/// в Архитекторе
	/// </summary>
	[Serializable]
	public class LightConstruction : Transformed2DObject, IEnumerable
	{
		/// <summary>
		/// Коллекция граней, которые сформируют тело объекта LightConstruction. Инициализируется в конструкторах,
		/// может меняться набор граней для каждого конкретного объекта.
		/// [Сериализуемое]
		/// </summary>
		private LightFaceCollection m_faces;

		/// <summary>
		/// Не сериализуемый экземпляр GeneralPath объекта LightConstruction. Экземпляр формируется
		/// при создании экземпляра в Конструкторе, и далее, при необходимости, может быть переформирован
		/// </summary>
		private GeneralPath m_sani;		

		/// <summary>
		/// Коллекция выделенных граней
		/// </summary>
		private LightFaceCollection selectedFaces = new LightFaceCollection();

		/// <summary>
		/// Элементарная трансформация, которая хранит матрицу преобразования, возникающую при преобразованиях
		/// объекта типа укороченного радиатора, или аналогий. Данная матрица умножается на любую текущую матрицу
		/// объекта LightConstruction при любых преобразованиях объекта
		/// [Сериализуемое]
		/// </summary>
		private readonly AffineTransform m_additionalMatrix;

		#region Constructors

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="LightConstruction"/> 
		/// на основе указанной формы.
		/// </summary>
		/// <param name="shape">Форма, лежащая в основе создаваемой конструкции </param>
		public LightConstruction(Area shape)
			: base(shape)
		{
			this.m_faces = new LightFaceCollection();
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="LightConstruction"/>
		/// на основе указанного пути.
		/// </summary>
		/// <param name="path">Путь, лежащий в основе создаваемой конструкции</param>
		public LightConstruction(GeneralPath path)
			: base(new Area(path))
		{
			this.m_faces = new LightFaceCollection();
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="LightConstruction"/>
		/// на основе указанной формы, используя <see cref="Area"/> перед этим
		/// </summary>
		/// <param name="shape">Форма, лежащая в основе создаваемой конструкции</param>
		public LightConstruction(Shape shape)
			: base(new Area(shape))
		{
			this.m_faces = new LightFaceCollection();
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="LightConstruction"/>
		/// </summary>
		public LightConstruction()
			: base(new Area())
		{
			this.m_faces = new LightFaceCollection();
		}

		#endregion

		#region other constructors

		/// <summary>
		/// Возвращает список копий Shape составляющих текущей конструкции
		/// </summary>
		/// <returns></returns>
		public List<Shape> GetConstruction()
		{
			var result = new List<Shape>();
			// A null face collection gives an empty list instead of throwing.
			if (Faces == null)
			{
				return result;
			}
			foreach (var lightFace in Faces)
			{
				// Copies are returned, so callers cannot change the faces' shapes.
				result.Add(((ICloneableShape)lightFace.Shape).Copy());
			}
			return result;
		}

		/// <summary>
		/// Переводит экземпляр объекта LightConstruction в строку, содержащую
		/// основную информацию о текущем экземпляре
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "LightConstruction; Faces: " + Count + "; " + "OriginalShape Bounds: " + OriginalShape.GetBounds();
		}

		/// <summary>
		/// Статический метод для создания экземпляра LightConstruction на основе опорного объекта Transformed2DObject
		/// </summary>
		/// <param name="obj">Объект, лежащий в основе создаваемого LightConstruction</param>
		/// <returns>Созданный объект LightConstruction на основе указанного объекта</returns>
		public static LightConstruction From(AbstractTransformable obj)
		{
			var lc = new LightConstruction(obj.Shape);

			lc.Set(obj);
			// The faces are rebuilt as straight segments, flattened with flatness 1, so curves
			// from obj become chains of lines.
			lc.m_faces = new LightFaceCollection();

			var lines = ShapeTools.CreateLinesFromShape(obj.Shape, null, 1d);
			foreach(Line2D line in lines)
			{
				lc.m_faces.Add(new LightFace((Shape) line));
			}

			if (obj.Segments != null)
				lc.m_sani = obj.Segments.Clone();
			lc.OrtXLength = obj.OrtXLength;

			return lc;
		}

		/// <summary>
		/// Статический метод для создания экземпляра LightConstruction на основе опорного
		/// объекта MuralOnFace
		/// </summary>
		/// <param name="muralOnFace">Объект, лежащий в основе создаваемого LightConstruction</param>
		/// <returns>Созданный объект LightConstruction на основе указанного объекта</returns>
		public static LightConstruction FromEx(MuralOnFace muralOnFace)
		{
			LightConstruction lc = From(muralOnFace);

			// The flattened faces from From are replaced by the mural's sides, each keeping its
			// index.
			lc.Faces.Clear();
			for (int i = 0; i < muralOnFace.Mural.Sides.Count; i++)
			{
				lc.Faces.Add(new LightFace(muralOnFace.Mural.Sides[i], i));
			}
			
			// The cast is unchecked. A mural that is not a VerticalMural makes vm null and throws
			// here.
			var vm = muralOnFace.Mural as VerticalMural;
			lc.Location = new Point2D(vm.DistanceX, vm.GlobalMountingHeight);

			var path = new GeneralPath();
			foreach (var constructionFace in muralOnFace.Mural.Faces)
			{
				path.Append(constructionFace.Shape, true);
			}
			lc.Shape.Set(path); 

		    return lc;
		}

		/// <summary>
		/// Статический метод для создания экземпляра LightConstruction на основе опорного
		/// объекта ApertureOnFace
		/// </summary>
		/// <param name="apertureOnFace">Объект, лежащий в основе создаваемого LightConstruction</param>
		/// <returns>Созданный объект LightConstruction на основе указанного объекта</returns>
		public static LightConstruction FromEx(ApertureOnFace apertureOnFace)
		{
			var lc = From(apertureOnFace);
			// The aperture's faces and shape are moved by minus its distance and mounting height,
			// so they become local to the aperture.
			var trF = AffineTransform.GetTranslateInstance(-apertureOnFace.Aperture.Distance,
			                                         -apertureOnFace.Aperture.MountingHeight);

			lc.Faces.Clear();
			for (int i = 0; i < apertureOnFace.HalfAperture.Sides.Count; i++)
			{
				lc.Faces.Add(new LightFace(apertureOnFace.HalfAperture.Sides[i], i, trF));
			}
			var path = new GeneralPath();

            foreach (var face in apertureOnFace.HalfAperture.Faces)
		    {
				// Only faces whose copy is a ShapePart are added to the path.
				var shapePart = ((ICloneableShape)face.Shape).Copy() as ShapePart;
			    if (shapePart != null)
			    {
			        shapePart.ApplyTransformation(trF);
			        path.Append(shapePart, true);
			    }
			}
            
			lc.Shape.Set(path);
		    return lc;
		}

		/// <summary>
		/// Статический метод для создания экземпляра LightConstruction на основе опорного объекта Construction
		/// </summary>
		/// <param name="obj">Объект, лежащий в основе создаваемого LightConstruction</param>
		/// <returns>Созданный объект LightConstruction на основе указанного объекта</returns>
		public static LightConstruction From(Construction obj)
		{
			// specific case for VerticalMural type, effect of OrtX
			var xyT = new XYTransformable(
				obj, obj.Shape, obj.UserLocationType);
			// A VerticalMural goes through the generic path, flattened to lines, instead of using
			// its sides.
			if (obj is VerticalMural)
				return From(xyT);

			// general case
			var lc = new LightConstruction(obj.Shape);

			lc.Set(xyT);
			lc.m_faces = new LightFaceCollection();
			for (int i = 0; i < obj.Sides.Count; i++)
			{
				lc.m_faces.Add(new LightFace(obj.Sides[i], i));
			}

		    if (obj.Connector is SideFaceConnector)
		    {
		        // OrtXLength comes from the connector length only for side-face connectors.
		        lc.OrtXLength = obj.Connector.Length;
		    }
		    return lc;
		}

		/// <summary>
		/// Статический метод для создания экземпляра LightConstruction на основе опорного объекта Light
		/// </summary>
		/// <param name="light">Объект, лежащий в основе создаваемого LightConstruction</param>
		/// <returns>Созданный объект LightConstruction на основе указанного объекта</returns>
		public static LightConstruction From(Light light)
		{
			var sh = light.GetShape();
			var xyT = new XYTransformable(light, sh);

			var mainLights = new LightConstruction(sh);
			
			mainLights.UserLocationType = RoomElement.UserLocationTypes.BottomLeft;
			mainLights.Set(xyT);

            var rol = light as RoomObjectLight;
            if (rol != null)
			{
			    // Location is the room object's middle in global coordinates. The segments path is
			    // its outline rotated by the connector's Z rotation, converted from degrees, and
			    // then shifted.
			    var midPoint = new Point2D((rol.RoomObject.Width) / 2, (rol.RoomObject.Thickness) / 2);
				mainLights.Location =
                    rol.RoomObject.GetMatrix2D().Transform(midPoint);
				// shape
				var sani = new Area(rol.RoomObject.Shape);
				var at = AffineTransform.GetRotateInstance((rol.RoomObject.GlobalConnector.RotationZ) * Math.PI / 180);
				at.Concatenate(AffineTransform.GetTranslateInstance(-midPoint.X, -midPoint.Y));
				mainLights.m_sani = new GeneralPath(at.CreateTransformedArea(sani));
			}
		    else
		    {
		        mainLights.m_sani = new GeneralPath(sh);
		    }
		    return mainLights;
		}

	    /// <summary>
	    /// Устанавливает данные форм lc на форму объекта constr, в который
	    /// будвт установлена соответствующая конструкция
	    /// </summary>
	    /// <param name="constr"></param>
	    /// <param name="recreateFaces"></param>
	    public void SetTo(Construction constr, bool recreateFaces)
	    {
	        // This overload keeps the connector parameters on the horizontal path (isVertical
	        // false, setConnectorParams true).
	        SetTo(constr, false, true, recreateFaces);
	    }

	    /// <summary>
	    /// Устанавливает данные форм lc на форму объекта constr, в который
	    /// будвт установлена соответствующая конструкция
	    /// </summary>
	    public void SetTo(Construction constr, bool isVertical, bool setConnectorParams, bool recreateFaces = true)
	    {
	        if (setConnectorParams)
	        {
	            // The angle is copied only when both angles are defined, so a NaN angle on either
	            // side leaves constr unchanged.
	            if (!double.IsNaN(constr.Angle) && !double.IsNaN(Angle))
	            {
	                constr.Angle = this.Angle;
	            }

                //調整 Location
                var loc = constr.Location;
                // Each coordinate keeps the element's own value when the matching distance is NaN
                // or does not apply. A vertical element takes its height from this object's
                // Location.Y; any other takes it from MountingHeight.
                double lx = double.IsNaN(constr.DistanceX) ? loc.X : Location.X;
                double ly = !isVertical && !double.IsNaN(constr.DistanceY) ? Location.Y : loc.Y;
                double lz = isVertical ? Location.Y : MountingHeight;
                // The local point is turned into global coordinates by the connector matrix before
                // it is assigned.
                var newLoc = constr.LocalConnectorMatrix.Transform(new Point3D(lx, ly, lz));
                constr.GlobalConnector.Location = newLoc;

                if (!isVertical)
                {
                    if (constr.CanModifyHeight)
                    {
                        constr.Height = Height;
                    }
                    if (!double.IsNaN(constr.Width) && constr.CanModifyWidth)
                    {
                        constr.Width = Width;
                    }
                    if (!double.IsNaN(constr.Thickness) && constr.CanModifyThickness)
                    {
                        constr.Thickness = Thickness;
                    }
                }
	        }

	        if (recreateFaces)
	        {
                // The old sides are snapshotted before Clear. They are needed to drop them from
                // the room's face list and to seed lastOriginalFace.
                var copyFaces = new System.Collections.ArrayList(constr.Sides);
                var sides = new List<ConstructionFace>(constr.Sides);
                
                // Sides are rebuilt from scratch. Each old side is also removed from the room, so
                // the room does not keep faces the construction no longer owns.
                constr.Sides.Clear();

                if (constr.Room != null)
                    foreach (var side in sides)
                        if (constr.Room.Faces.Contains(side))
                            constr.Room.Faces.Remove(side);

                // assing faces
            ConstructionFace lastOriginalFace = (ConstructionFace)copyFaces[0];
                // Face order sets side order. A face shorter than 0.1 is skipped and gets no side.
                // A face with OriginalIndex >= 0 reuses its original ConstructionFace object; any
                // other face becomes a new side whose fill and surface type come from the last
                // original face seen before it.
                for (int i = 0; i < Count; i++)
                {
                    var face = Faces[i];
                    if (face.Length < 0.1)
                        continue;
                    if (face.OriginalIndex >= 0)
                    {
                        var orgFace = face.OriginalFace;
                        orgFace.Shape = ((ICloneableShape)face.Shape).Copy();
                        orgFace.Surface.CanJoin = face.CanJoin;
                        constr.Sides.Add(orgFace);

                        //如果face轻量化轮廓发生变化，那么重新计算surface的面积
                        if (face.IsModified)
                            orgFace.CalculateFaceArea(true);

                        lastOriginalFace = orgFace;
                    }
                    else
                    {
                        Surface sr;
                        var sh  = ((ICloneableShape) face.Shape).Copy();
                        if (face.Shape is Line2D)
                        {
                            sr = new PlaneSurface(SurfaceType.Substrate);
                        }
                        else
                        {
                            sr = new CurvedSurface(
                                SurfaceType.Substrate, constr.BasePlane,
                                sh, BaseTool3D.DefaultFlatness);
                        }
                        ((FilledRegion)sr.MainRegion).FillRegion = 
                            ((FilledRegion)lastOriginalFace.Surface.MainRegion).FillRegion.Clone();
                        sr.Type = lastOriginalFace.Surface.Type;
                        var newFace = new ConstructionFace(sh, sr);
                        newFace.Surface.CanJoin = face.CanJoin;
                        constr.Sides.Add(newFace);

                        //最开头的人字开洞处的墙体会出现face.Area为0，导致在计算CalcSurfaceArea时出问题。
                        newFace.CalculateFaceArea(true);
                    }
                }
                // Caps depend on the side set, so they are rebuilt only after every side has been
                // added.
                constr.RebuildCaps(false);
	        }

            // This runs only when connector parameters are set and the construction is not
            // vertical, the same condition as the first block.
            if (setConnectorParams && !isVertical)
            {
                // Width and Thickness are set again after the faces to recalculate the dependent user aspects
                if (!double.IsNaN(constr.Width) && constr.CanModifyWidth)
                {
                    constr.Width = Width;
                }
                if (!double.IsNaN(constr.Thickness) && constr.CanModifyThickness)
                {
                    constr.Thickness = Thickness;
                }
            }
             
            // The user location type is applied last, after geometry and faces, whatever the
            // flags.
            constr.SetUserLocationType(UserLocationType);
	    }
        
		/// <summary>
		/// Функция копирует данные полей текущего объекта (this) в objC2d
		/// </summary>
		/// <param name="obj"></param>
		public void CopyTo(LightConstruction obj)
		{
			obj.Set(this);
            // If this object's faces are null, they are initialised before copying, so the source
            // is changed too.
            if (m_faces == null)
            {
                m_faces = new LightFaceCollection();
            }
			obj.m_faces = new LightFaceCollection();
			foreach(LightFace lf in m_faces)
				obj.m_faces.Add(lf.Clone());
			if (m_sani != null)
				obj.SaniShape = m_sani;
			obj.OrtXLength = OrtXLength;

            if (selectedFaces == null)
            {
                selectedFaces = new LightFaceCollection();
            }
			obj.selectedFaces = new LightFaceCollection();
			foreach (var lightFace in selectedFaces)
				obj.selectedFaces.Add(lightFace.Clone());
		}

		/// <summary>
		/// Копирует в объект this данные объекта obj
		/// </summary>
		public void CopyFrom(LightConstruction obj)
		{
			base.Set(obj);
			m_faces = new LightFaceCollection();
			foreach (var lightFace in obj.m_faces)
				m_faces.Add(lightFace.Clone());
			if (obj.m_sani != null)
				m_sani = obj.m_sani;
			OrtXLength = obj.OrtXLength;

			selectedFaces = new LightFaceCollection();
			foreach (var lightFace in obj.selectedFaces)
				selectedFaces.Add(lightFace.Clone());

		    UserOrtX = obj.UserOrtX;
		    UserOrigin = obj.UserOrigin;
		}

        /// <summary>
        /// регионы находим не глубоким клонированием(см. LightFace.LightFace(Shape, LightShape) 或 LightFace.MapRegions())
        /// </summary>
        /// <returns></returns>
		public LightConstruction Clone()
		{
			LightConstruction llc = new LightConstruction();
			CopyTo(llc);
			return llc;
		}

		/// <summary>
		/// Возвращает элемент из Faces по индексу или устанавливает его в Faces
		/// </summary>
		public LightFace this[int index]
		{
			get{return Faces[index];}
			set{Faces[index] = value;}
		}

		/// <summary>
		/// возвращает faces
		/// </summary>
		public LightFaceCollection Faces
		{
			get { return m_faces; }
		}

		/// <summary>
		/// Устанавливает основную коллекцию граней конструкции
		/// </summary>
		/// <param name="faces">Коллекция для установки</param>
		public void SetFaces(LightFaceCollection faces)
		{
			m_faces = faces;
		}
		
		/// <summary>
		/// Возвращает количество граней
		/// </summary>
		public int Count
		{
			get
			{
				if (this.m_faces != null)
				{
					return this.m_faces.Count;
				}
				return 0;
			}
		}

		/// <summary>
		/// Возвращает оригинальную форму из граней
		/// </summary>
		public GeneralPath OriginalShape
		{
			get
			{
				var rz = new GeneralPath();
				// создаем немного отличную от Shape форму, используя основнй список из граней и свойства
				foreach (var lightFace in m_faces)
				{
					rz.Append(lightFace.Shape, true);
				}
				return rz;
			}
		}

		/// <summary>
		/// корректирующий элемент
		/// </summary>
		public GeneralPath SaniShape
		{
			get { return m_sani; }
			set { m_sani = value; }
		}

		/// <summary>
		/// матрица преобразования, которая устанавливается в this
		/// </summary>
		public override AffineTransform Matrix
		{
			get
			{
				var at = base.Matrix;
				var affTr = AdditionalMatrix;
				if (affTr != null)
				{
					// The additional matrix is applied after the base matrix. base.Matrix is
					// assumed to return a fresh instance each time, since it is modified here.
					at.PreConcatenate(affTr);
				}
				return at;
			}
		}

		/// <summary>
		/// дополнительная матрица 
		/// </summary>
		public AffineTransform AdditionalMatrix
		{
			get { return this.m_additionalMatrix; }
		}

		/// <summary>
		/// Возвращает количество выделенных граней
		/// </summary>
		public int SelectedCount
		{
			get { return this.SelectedFaces.Count; }
		}

		/// <summary>
		/// Выделенные грани
		/// </summary>
		public LightFaceCollection SelectedFaces
		{
			get { return this.selectedFaces; }
		}

		/// <summary>
		/// Возвращает номер грани face (0,1,2...) если она находится 
		/// внутри коллекци LightFaceCollection (faces), если нет-возвращает -1
		/// </summary>
		public static int GetSelectedFaceIndex(LightFace face, LightFaceCollection faces)
		{
		    for (int ss = 0; ss < faces.Count; ss++)
		    {
		        var c = faces[ss];                
		        if (c.Shape.GetType() == face.Shape.GetType())
		        {
		            // check only ends
		            var rez = c.StartPoint.DistanceSqr(face.StartPoint);
		            var rez2 = c.EndPoint.DistanceSqr(face.EndPoint);
		            // Faces match when their shape types agree and both ends are within about 1.73
		            // of each other (squared distance up to 3). The first match in collection
		            // order wins.
		            if (rez <= 3.0 && rez2 <= 3.0)
		                return ss;
		        }
		    }
		    return -1;
		}

		/// <summary>
		/// Устанавливает выделенной в коллекции (наборе линий) face
		/// </summary>
		/// <param name="faceIndex">Индекс для установки</param>
		public void SetSelectedFace(int faceIndex)
		{
			// Only indexes from 0 to Faces.Count - 1 are accepted.
			if (faceIndex < 0 || faceIndex >= Faces.Count)
			{
				throw new ArgumentOutOfRangeException("faceIndex");
			}
			SelectedFaces.Clear();
			SelectedFaces.Add(Faces[faceIndex]);
		}

		/// <summary>
		/// Устанавливает выделенной в коллекции (наборе линий) face
		/// </summary>
		public void SetSelectedFace(LightFace face)
		{
			if (face == null)
			{
				throw new NullReferenceException("face can't be null");
			}
			SelectedFaces.Clear();
			SelectedFaces.Add(face);
		}

		/// <summary>
		/// Возвращает матрицу AffineTransformation, которая преобразует начальную матрицу, 
		/// установленную для объекта this после прохождения всей цепочки преобразований
		/// </summary>
		public AffineTransform GetCurrentMatrix()
		{
			// The angle is the matrix angle minus the start Angle in radians. A NaN Angle counts
			// as 0.
			var res = AffineTransform.GetTranslateInstance(Origin.X, Origin.Y);
			var rad = double.IsNaN(Angle) ? 0.0 : Angle*Math.PI/180;
			res.Rotate(Matrix.Angle - rad);
			return res;
		}

		/// <summary>
		/// Получить абсолютные координаты объекта в системе координат, 
		/// определенной координатами start Location и start Angle
		/// </summary>
		/// <returns></returns>
		public Point2D GetAbsoluteLocation()
		{
			return GetCurrentMatrix().Transform(Location);
		}

		/// <summary>
		/// Устанавливает основную координату в локализации объекта, зная основную координату в абсолютном виде
		/// </summary>
		/// <param name="loc">Координаты запускаемого преобразователя</param>
		public void SetAbsoluteLocation(Point2D loc)
		{
			if (loc.IsNaN())
			{
				throw new ArgumentException("Wrong location is specified");
			}
			// The inverse of the current matrix turns an absolute point back into the local
			// Location.
			Location = GetCurrentMatrix().Inverse.Transform(loc);
		}

		/// <summary>
		/// Функция переводит объект в его "нормальное" состояние, устанавливая начало координат и границы объекта
		/// в наиболее корректные и удобные позиции
		/// </summary>
		public void Normalize()
		{
			Normalize(new AffineTransform());
		}

		/// <summary>
		/// Нормализует матрицу
		/// </summary>
		/// <param name="rivMatrix">this экземпляр новой матрицы</param>
		public void Normalize(AffineTransform rivMatrix)
		{
			// Faces are shifted so the outline's min corner sits at 0,0, and Location takes that
			// corner through the inverse of rivMatrix. The Shape is then rebuilt from the faces.
			var origShBounds = OriginalShape.GetBounds();
			var moveP1P2 = new Vector2D(-origShBounds.MinX, -origShBounds.MinY);
			foreach (var lightFace in Faces)
			{
				lightFace.MoveFace(moveP1P2);
			}
			// move this and shape to new loc
			var newLoc = new Point2D(origShBounds.MinX, origShBounds.MinY);
			Location = rivMatrix.Inverse.Transform(newLoc);
			SetOrigin(rivMatrix.Transform(Point2D.Zero));
			CopyFacesToShape();
		}

		/// <summary>
		/// Функция копирует грани в форму объекта Shape, отменяя внесенные ранее изменения формы Shape
		/// </summary>
		public void CopyFacesToShape()
		{
			Shape.Set(GetShapeFromFaces());
		}

		/// <summary>
		/// Перемещение коллекции граней(объекта)на вектор moveVector
		/// </summary>
		/// <param name="moveVector"></param>
		public void ShiftFaces(Vector2D moveVector)
		{
			foreach (var lightFace in m_faces)
			{
				lightFace.MoveFace(moveVector);
			}
		}

	    /// <summary>
	    /// Перемещает точки start объекта Shape на определенный вектор, 
	    /// при этом предыдущие грани, содержащие данную точку, так же 
	    /// изменяют свои параметры соединения, сохраняя целостность объекта
	    /// </summary>
	    /// <param name="faceIndex">Номер грани, который будет участвовать в изменении</param>
	    /// <param name="hpState">Состояние прикоснувшейся точки</param>
	    /// <param name="mdr">Вектор, на который перемещается точка start</param>
	    public void MoveFaceStartPoint(int faceIndex, HotPointStates hpState, Vector2D mdr)
		{
			var lineFace = Faces[faceIndex];
	        switch (hpState)
	        {
	            // === hotpoints ===
                case HotPointStates.Default:
	                {
		                if (lineFace.Shape is Line2D || lineFace.Shape is QuadCurve2D)
		                {
		                    lineFace.StartPoint += mdr;
		                    // Line and quad faces find their previous face by the face object;
		                    // arcs find it by index. Either way, the previous face's end moves by
		                    // the same vector so the outline stays connected.
		                    MoveLastPoint(Faces.GetPrevFace(lineFace), mdr);
		                }
		                else if (lineFace.Shape is Arc2D)
		                {
		                    lineFace.StartPoint += mdr;
		                    MoveLastPoint(Faces.GetPrevFace(faceIndex), mdr);
		                }
		                else
		                {
							throw new NotSupportedException();
		                }
		                break;
	                }
	            case HotPointStates.ControlPoint:
	                {
		                // Throws InvalidCastException if the face is not a QuadCurve2D.
		                var cs = (QuadCurve2D)lineFace.Shape;
		                var npnt = cs.GetCtrlPt() + mdr;
		                cs.CtrlX = npnt.X;
		                cs.CtrlY = npnt.Y;
		                lineFace.Shape = cs;
		                break;
	                }
	            case HotPointStates.ArcCenter:
	                {
		                var arc = (Arc2D)lineFace.Shape;
		                var npnt = arc.Center + mdr;
		                var dd = npnt.Distance(lineFace.StartPoint);
		                var p1 = lineFace.StartPoint;
		                var p2 = lineFace.EndPoint;
		                var extent = arc.Extent;
		                // The circle is rebuilt around the moved center with radius equal to the
		                // distance to the start point. The end point then lies on it only when it
		                // is as far from the new center.
		                arc.SetArc(npnt.X - dd, npnt.Y - dd, dd*2, dd*2, 0.0, 0.0, Arc2DType.Open);
			            // The winding of the old arc is kept. For a negative extent, the angles
			            // are taken from end to start and then flipped, so the arc still runs from
			            // p1 to p2.
			            if (extent < 0)
			            {
							arc.SetAngles(p2, p1);
							arc.SetAngleStart(arc.Start + arc.Extent);
							arc.SetAngleExtent(-arc.Extent);
			            }
			            else
			            {
							arc.SetAngles(p1, p2);
			            }
						// An extent above 250 degrees in magnitude is treated as the long way
						// round, and the arc is swapped to the other side.
						if (Math.Abs(arc.Extent) > 250d)
						{
							if (arc.Extent > 0)
							{
								arc.SetAngles(p2, p1);
								arc.SetAngleStart(arc.Start + arc.Extent);
								arc.SetAngleExtent(-arc.Extent);
							}
							else
							{
								arc.SetAngles(p1, p2);
							}
						}
		                break;
	                }
	            default:
	                {
		                throw new NotSupportedException();
	                }
	        }
	    }

        /// <summary>
        /// Перемещает последнюю точку объекта Shape в определенном направлении
        /// </summary>
        /// <param name="face">Shape, который будет участвовать в изменении</param>
        /// <param name="mdr">Вектор, на который перемещается последняя точка</param>
	    private static void MoveLastPoint(LightFace face, Vector2D mdr)
	    {
	        // An arc's end is moved with SetP2, which keeps it an arc. Other supported types just
	        // set EndPoint.
	        if (face.Shape is Line2D)
	        {
				face.EndPoint += mdr;
	        }
            else if (face.Shape is QuadCurve2D)
            {
				face.EndPoint += mdr;
            }
            else if (face.Shape is CubicCurve2D)
            {
                face.EndPoint += mdr;
            }
            else if (face.Shape is Arc2D)
            {
                var npnt = face.EndPoint + mdr;
                ((Arc2D) face.Shape).SetP2(npnt);
	        }
		    else
		    {
			    throw new NotSupportedException();
		    }
	    }

		/// <summary>
		/// Проверяет грани формы объекта ShapeConstructed на предмет их корректности - если имеются
		/// уже пересекающиеся грани, или грани, соединяющие начальную и конечную точку пути обхода объекта -
		/// функция возвращает false, в остальных случаях вернет true
		/// </summary>
		/// <returns></returns>
		public bool IsCorrect()
		{
			// количество граней
		    var fCount = Faces.Count;
		    
			// перебрать все грани
			for (int i = 0; i < fCount; i++)
			{
				// проверить только грани, которые не соприкасаются с текущей гранью
				for (int j = i + 2; j < fCount; j++)
				{
					if (ShapesIntersect(Faces[i].Shape, Faces[j].Shape))
						return false;
				}
			}

			// собрать путь
			var path = new GeneralPath();
			for (int i = 0; i < fCount; i++)
			{
				path.Append(Faces[i].Shape, true);
			}
			path.ClosePath();
			
			// проверить обхода формы
			if ((int)DirectionCalculator.GetRingBypassDirection(ShapeTools.CreatePointsFromShape(path, null, 1d)) == -1)
				return false;

			return true;
		}

        // Узнает, пересекаются ли shape'ы a и b
        private static bool ShapesIntersect(Shape a, Shape b)
        {
            // получить коллекцию линий для фигуры a
            var Lines1 = ShapeTools.CreateLinesFromShape(a, null, 1d);
            // получить коллекцию линий для фигуры b
            var Lines2 = ShapeTools.CreateLinesFromShape(b, null, 1d);
            foreach (Line2D line21 in Lines1)
            {
	            foreach (Line2D line22 in Lines2)
	            {
		            // граничные линии, которые имеют общую точку
		            // не проверяем
		            double dis1 = line21.GetP1().DistanceSqr(line22.GetP2());
		            double dis2 = line21.GetP2().DistanceSqr(line22.GetP1());
		            // Segments whose ends meet end to start within a distance of 1 (squared
		            // distance below 1) are treated as joined and are not checked.
		            if (dis1 >= 1 && dis2 >= 1)
		            {
			            // пересекаются ли линии?
			            if (line21.IntersectsLine(line22))
			            {
				            // да.
				            return true;
			            }
		            }
	            }
            }
            // Нет
            return false;
        }

		/// <summary>
		/// корректирует, и если имеются, удаляет грани нулевой длины
		/// </summary>
        public void RemoveZeroFaces()
        {
            // Count is re-read on every pass. i is stepped back after RemoveAt so the face shifted
            // into slot i is checked too. The threshold 0.00001 applies to the squared length.
            for (int i = 0; i < Count; i++)
            {
                if (Math.Abs(Faces[i].LengthSqr - 0) < 0.00001)
                {
                    Faces.RemoveAt(i);
                    i--;
                }
            }
        }

		/// <summary>
		/// Функция применяет к каждому элементу коллекции lines матрицу трансформации,
		/// соответственно меняя форму объекта
		/// </summary>
		/// <param name="at">Матрица преобразования, по которой объект трансформируется</param>
		/// <param name="objectScaled"></param>
		public void ApplyTransformation(AffineTransform at, bool objectScaled )
		{
			// In scaled mode, the shape is transformed, moved so its bounds start at 0,0, and
			// flattened with flatness 1. All faces are then rebuilt as new faces, which loses
			// curves, original indexes and the selection.
			if (objectScaled)
			{
				Shape.Transform(at);
			    var shBounds = Shape.GetBounds();
			    Shape.Transform(AffineTransform.GetTranslateInstance(-shBounds.MinX, -shBounds.MinY));

                Shape.Linearize(1);

			    var shapes = ShapeTools.GetSeparatedShapes(Shape);
				Faces.Clear();
				selectedFaces.Clear();
				foreach (var shape in shapes)
				{
					Faces.Add(new LightFace(shape));
				}
			}
			else
			{
                // In unscaled mode, each face is transformed in place, so its identity and
                // original index stay.
                if (Shape != null)
                {
                    Shape.Transform(at);
                }
				for (int i = 0; i < Count; i++)
				{
					var lightFace = m_faces[i];
					if (lightFace.Shape is Line2D)
					{
					    ((Line2D)lightFace.Shape).SetLine(at.Transform(lightFace.StartPoint),
					                                      at.Transform(lightFace.EndPoint));
					}
				    else if (lightFace.Shape is QuadCurve2D)
				    {
				        var shape = ((QuadCurve2D)lightFace.Shape);
					    shape.SetCurve(at.Transform(lightFace.StartPoint),
					                   at.Transform(shape.GetCtrlPt()),
					                   at.Transform(lightFace.EndPoint));
				    }
				    else if (lightFace.Shape is CubicCurve2D)
					{
					    var ccShape = ((CubicCurve2D)lightFace.Shape);
					    ccShape.SetCurve(at.Transform(ccShape.GetP1()),
					                   at.Transform(ccShape.GetCtrlP1()),
					                   at.Transform(ccShape.GetCtrlP2()),
					                   at.Transform(ccShape.GetP2()));
					}
				    else if (lightFace.Shape is Arc2D)
				    {
                        ((Arc2D)lightFace.Shape).ApplyTransformation(at);
				    }
				    else
				    {
				        // Only line, quad, cubic and arc faces are supported. Any other type
				        // throws, but only after the earlier faces and the Shape have already been
				        // transformed.
				        throw new NotSupportedException();
				    }
				}
			}
		}

        /// <summary>
        /// Содержит ли форма объекта Mural кубические кривые
        /// </summary>
        public bool ContainsCubicCurves()
        {
            return (Faces.Any(a => a.Shape is CubicCurve2D));
        }

        /// <summary>
        /// Содержит ли форма объекта Mural кривые 
        /// </summary>
        public bool ContainsCurves()
        {
            return (Faces.Any(a => a.Shape is CubicCurve2D || a.Shape is QuadCurve2D || a.Shape is Arc2D));
        }

	    /// <summary>
	    /// 反转
	    /// </summary>
	    /// <param name="construction"></param>
	    /// <param name="face"></param>
	    /// <returns></returns>
	    public static LightConstruction ReverseX(LightConstruction construction, ConstructionFace face)
	    {
		    // The faces are cloned first and then replaced by index. Faces is assumed to keep the
		    // same count.
		    var result = construction.Clone();
		    var len = face.Length;
		    var width = construction.Width;
		    // 'x' increase
		    var location = len - width - construction.Location.X;
		    result.Location = new Point2D(location, construction.Location.Y);
		    for (int i = 0; i < construction.Faces.Count; i++)
		    {
				var f = construction.Faces[i];
				var shape = f.Shape;
				Shape newShape = null;
				// Line, quad, cubic and arc faces are mirrored. For any other type newShape stays
				// null and the face becomes a LightFace around null. Points are not swapped, so face
				// direction reverses.
				if (shape is Line2D)
				{
					var l = ((Line2D) shape);
					var p1 = l.GetP1();
					var p2 = l.GetP2();
					p1.X = width - p1.X;
					p2.X = width - p2.X;
					newShape = new Line2D(p1, p2);
				}
				else if (shape is QuadCurve2D)
				{
					var qc = ((QuadCurve2D)shape);
					var p1 = qc.GetP1();
					var p2 = qc.GetP2();
					var ctrl = qc.GetCtrlPt();
					p1.X = width - p1.X;
					p2.X = width - p2.X;
					ctrl.X = width - ctrl.X;
					newShape = new QuadCurve2D(p1.X, p1.Y, ctrl.X, ctrl.Y, p2.X, p2.Y);
				}
				else if (shape is CubicCurve2D)
				{
					var cc = (CubicCurve2D)((ICloneableShape)shape).Copy();
					var p1 = cc.GetP1();
					var c1 = cc.GetCtrlP1();
					var c2 = cc.GetCtrlP2();
					var p2 = cc.GetP2();
					p1.X = width - p1.X;
					c1.X = width - c1.X;
					c2.X = width - c2.X;
					p2.X = width - p2.X;
					cc.SetCurve(p1, c1, c2, p2);
					newShape = cc;
				}
				else if (shape is Arc2D)
				{
					var arc = (Arc2D)shape;
					var c = arc.Center;
					var cx = width - c.X;
					newShape = new Arc2D(cx - arc.Width / 2, c.Y - arc.Height / 2, arc.Width, arc.Height,
						180 - arc.Start, -arc.Extent, arc.GetArcType());
				}
				result.Faces[i] = new LightFace(newShape);
			}
		    return result;
	    }

        /// <summary>
        /// 镜像
        /// </summary>
        /// <param name="construction"></param>
        /// <param name="mirrorAxis"></param>
        public static void MirrorFaces(LightConstruction construction, Vector2D mirrorAxis)
	    {
            var bounds = construction.Shape.GetBounds();
            if (bounds.IsEmpty())
            {
                var gP = construction.OriginalShape;
                if (gP!=null)
                {
                    bounds = gP.GetBounds();
                }
            }
            // A degenerate outline under 0.001 on both axes has no usable center, so nothing is
            // mirrored.
            if (bounds.Width < 0.001 && bounds.Height < 0.001)
                return;
            var center = bounds.Center;
            var mirrorLine = new StreightLine2D(center, mirrorAxis);
            foreach (var lightFace in construction.Faces)
            {
                var sPoint = MirrorPoint(mirrorLine, lightFace.StartPoint);
                var ePoint = MirrorPoint(mirrorLine, lightFace.EndPoint);
                var arc = lightFace.Shape as Arc2D;
                // For an arc, the start and end points are swapped after mirroring, so the arc
                // still runs along its original path with its extent kept.
                if (arc != null)
                {
                    var arcCenter = MirrorPoint(mirrorLine, arc.Center);
                    var newArc = new Arc2D(arcCenter.X - arc.Radius, arcCenter.Y - arc.Radius, arc.Width, arc.Height, 0,0,arc.GetArcType());
                    newArc.SetAngles(ePoint, sPoint);
                    newArc.SetAngleExtent(arc.Extent);
                    arc.SetArc(newArc);
                    lightFace.StartPoint = ePoint;
                    lightFace.EndPoint = sPoint;
                }
                else if (lightFace.Shape is QuadCurve2D)
                {
                    var qc = (QuadCurve2D) lightFace.Shape;
                    var pp = MirrorPoint(mirrorLine, qc.GetCtrlPt());
                    qc.SetCurve(ePoint, pp, sPoint);
                }
                else
                {
                    lightFace.StartPoint = ePoint;
                    lightFace.EndPoint = sPoint;
                }
            }
            // issue: 翻转前路径方向为circle path的anticlockwise
            // 翻转后变为clockwise
            // 如果翻转前path方向是clockwise（circle path为该方向）,
            // 翻转后是anticlockwise（非circle path为该方向）
            // 由于用户在设计布局的时候是在circle path的基础上进行manual编辑，所以为了保持一种方向，我们需要反转faces顺序。
            construction.Faces.Reverse();
	    }

        /// <summary>
        /// mirrorLine为轴，求得p关于该轴的对称点
        /// </summary>
        /// <param name="mirrorLine"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        private static Point2D MirrorPoint(StreightLine2D mirrorLine, Point2D p)
        {
            var project = mirrorLine.Project(p);
            var v = new Vector2D(p, project);
            // v points from p to its foot on the axis, so p + 2v is the reflection. For the X
            // axis, (3, 4) maps to (3, -4).
            return p + 2 * v;
        }
        
	    /// <summary>
	    /// Возвращает объект GeneralPath, построенный по граням объекта this
	    /// </summary>
	    /// <returns>GeneralPath, построенный по указанным граням объекта this</returns>
	    public GeneralPath GetShapeFromFaces()
		{
			var result = new GeneralPath();
			foreach (var lightFace in Faces)
			{
				result.Append(lightFace.Shape, true);
			}
			// The path is always closed, unlike OriginalShape, which is left open.
			result.ClosePath();
			return result;
		}

		/// <summary>
		/// Функция создает перечислитель по элементам коллекции Faces
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			return Faces.GetEnumerator();
		}

		/// <summary>
		/// Создает новый экземпляр класса <see cref="LightConstruction"/> из сериализованных данных
		/// </summary>
		protected LightConstruction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			Priteza.Datamodel.Util.SerializationInfoEx iie = new SerializationInfoEx(info);

			// A missing entry keeps the current value, which is null at this point.
			this.m_faces = iie.GetValue<LightFaceCollection>("m_faces", this.m_faces);
			this.m_additionalMatrix = iie.GetValue<AffineTransform>("m_additionalMatrix", this.m_additionalMatrix);
		}

		/// <summary>
		/// Заполняет экземпляр <see cref="T:System.Runtime.Serialization.SerializationInfo"/> 
		/// данными для сериализации.
		/// </summary>
		/// <param name="info">Объект, подлежащий заполнению данными</param>
		/// <param name="context">Контекст сериализации</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// The <paramref name="info"/> value is null.
		/// </exception>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("m_faces", m_faces);
			info.AddValue("m_additionalMatrix", m_additionalMatrix);
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new LightConstruction(this, mapDict);
		}

		protected LightConstruction(LightConstruction src, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(src, mapDict)
		{
			if (src.m_faces != null)
			{
				m_faces = new LightFaceCollection();
				foreach (LightFace l in src.m_faces)
					m_faces.Add((LightFace)l.DeepClone(mapDict));
			}
			m_additionalMatrix = src.m_additionalMatrix != null ? src.m_additionalMatrix.Clone() : null;
			// Unlike CopyTo and CopyFrom, this copies the segments path instead of sharing the
			// source's instance.
			m_sani = CopyIfNotNull(src.m_sani, mapDict);
			if (src.selectedFaces != null)
			{
				selectedFaces = new LightFaceCollection();
				foreach (LightFace l in src.selectedFaces)
					selectedFaces.Add((LightFace)l.DeepClone(mapDict));
			}
			else
			{
				// A null selection on the source stays null on the copy, so SelectedCount on the
				// copy then throws.
				selectedFaces = null;
			}
		}

		#endregion
	}
}
