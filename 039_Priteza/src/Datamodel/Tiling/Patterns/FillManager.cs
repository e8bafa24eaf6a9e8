/*
 * Tiles a rectangle by repeating a main pattern group along two translation vectors, which are
 * derived from the group's magnet snap indices. Fill walks outward from the main group, and each
 * placed element becomes a FillItem holding its rectangle, its template index and a quarter-turn
 * count. The same shift vectors drive CheckMainGroup, which tests for overlaps and area mismatch,
 * and MoveToCenter, which moves the group by whole lattice steps. The main group, template list
 * and Rnd are shared by all methods and must be assigned (or loaded through MainGroupLoad) before
 * Fill is called.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiling.Patterns
{
	/// <summary>
	/// Общие контролы, которые управляют аппаратом заполнения паттерновой схемы
	/// </summary>
	[Serializable]
	public class FillManager : global::Priteza.Datamodel.Details.Common.DeepCloneable, System.Runtime.Serialization.ISerializable
	{
		private PatternGroup m_mainGroup;
		/// <summary>
		/// Snapshot taken when the main group is assigned or loaded; later moves and resizes of the
		/// main group do not change it.
		/// </summary>
		private PatternGroup m_mainGroupOrigin;
		private ArrayList m_templateList;
		/// <summary>
		/// Neither created by the constructor nor serialized, so it stays null until Rnd is set;
		/// any element with ExtraRotation.Random then makes AddGroupToArray throw
		/// NullReferenceException.
		/// </summary>
		private Random m_rnd;

		public FillManager()
		{
			
		}
		#region Public properties 
		public PatternGroup MainGroup
		{
			get { return m_mainGroup; }
			set 
			{ 
				m_mainGroup = value;
				// The origin is a clone, so it stays independent of the live group.
				m_mainGroupOrigin = value == null ? null : (PatternGroup)m_mainGroup.Clone(); 
			}
		}
        
        public PatternGroup MainGroupOrigin
		{
			get { return m_mainGroupOrigin; }
		}
		public ArrayList TemplateList
		{
			get { return m_templateList; }
			set { m_templateList = value; }
		}
        public Random Rnd
        {
            get { return m_rnd; }
            set { m_rnd = value; }
        }
		#endregion

		/// <summary>
		///  Заполняет прямоугольник переданными объектами, возвращает Array c Rectangle, Index и Rotate
        ///  end returns color array, using DataTiling.Colors
		/// </summary>
		public ArrayList Fill(Rectangle rect)
		{
			// Order of filling: the main group first, then its whole line along shift2, then lines
			// stepped by +shift1 and by -shift1, each of which is again filled along shift2.
			Shifts shifts = CalculateShifts();
			PointF dir1 = shifts.shift1;
			PointF dir2 = shifts.shift2;
			ArrayList tileFillArray = new ArrayList();
			AddGroupToArray(m_mainGroup, tileFillArray);
			FillX(m_mainGroup,dir2,rect,tileFillArray);
			FillWithTiles(rect,dir1,dir2,tileFillArray);
			FillWithTiles(rect,new PointF(-dir1.X*1,-dir1.Y*1),dir2,tileFillArray);
			return tileFillArray;
		}
		/// <summary>
		/// FillWithTiles
		/// </summary>
		private void FillWithTiles(RectangleF rect, PointF shift1, PointF shift2, ArrayList tileFillArray)
		{
			// Pattern groups are used iteratively
			// FillX method always moves pattern group by shift2
			//   then tiles with resulting patetrn group by shift1
			// g2 pattern group is obtained from g1 pattern group+shift1
			for (PatternGroup g1 = m_mainGroup; g1 != null; )
			{
				// Each step starts from the central group of the previous line, which FillX
				// returns, so the walk along shift1 stays near the middle of the rectangle; it
				// stops at the first step whose group cannot be adapted to the rectangle.
				PatternGroup g2 = (PatternGroup)g1.Clone();
				g2.MoveShapeNoCheck(shift1);
				if (!g2.AdaptToRect(rect, MagnetAdaptation.AdaptRectStrict))
					break;
				AddGroupToArray(g2, tileFillArray);
				g1 = FillX(g2,shift2,rect, tileFillArray);
			}
		}
		/// <summary>
		/// FillX
		/// </summary>
		private PatternGroup FillX(PatternGroup s, PointF dir, RectangleF rect, ArrayList tileFillArray)
		{
			ArrayList dir2_forwards = new ArrayList();
			FillXOneDir(s, dir, rect, tileFillArray, dir2_forwards);
			ArrayList dir2_backwards = new ArrayList();
			FillXOneDir(s, new PointF(-dir.X,-dir.Y), rect, tileFillArray, dir2_backwards);
			// find central elem in two arras
			int count1 = dir2_forwards.Count;
			int count2 = dir2_backwards.Count;
			int total_count = count1 + count2;
			switch (total_count)
			{
				case 0:
					return s;
				default:
					// Picks a group near the middle of the whole line. For example, with 3 forward
					// and 1 backward groups, total 4, shift 2, the result is forwards[1]. The
					// index can never be negative, because the longer list always holds at least
					// shift_from_center groups. Equal counts take the backward list.
					int shift_from_center = (total_count+1)/2;
					if (dir2_forwards.Count > dir2_backwards.Count)
						return (PatternGroup)dir2_forwards[dir2_forwards.Count - shift_from_center];
					return (PatternGroup)dir2_backwards[dir2_backwards.Count - shift_from_center];
			}
		}

		private void FillXOneDir(PatternGroup s, PointF dir, RectangleF rect, 
			ArrayList tileFillArray, ArrayList groups)
		{
			for (int i=0; ;i++)
			{
				PatternGroup g1 = (PatternGroup)s.Clone();
				// Every step clones the untouched group s and moves it by (i+1) times dir, so
				// element i sits i+1 steps from s; the loop ends only when AdaptToRect fails.
				g1.MoveShapeNoCheck(new PointF(dir.X * (i + 1), dir.Y * (i + 1)));
				if (!g1.AdaptToRect(rect, MagnetAdaptation.AdaptRectStrict))
					break;
				AddGroupToArray(g1, tileFillArray);
				groups.Add(g1);
			}
		}
		#region load & save
		/// <summary>
		/// Load main group of elements from a file. запись/чтение
		/// </summary>
		public bool MainGroupLoad(string fileName)
		{
            // Returns true only if both the main group and the template list were read and are
            // non-null. The fields are assigned even when false is returned, and the origin keeps
            // its old value if the saved group is null. Any exception is caught, reported on the
            // console and turned into false.
            try{
			  System.IO.FileStream fs = System.IO.File.OpenRead(fileName);
			  System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = 
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
              bf.Binder = new Datamodel.Document.DocumentSerializationBinder();
              SavedItem savedInfo = (SavedItem)bf.Deserialize(fs);
              fs.Close();
              m_mainGroup = savedInfo.MainGroup;
              if (savedInfo.MainGroup != null)
              {
                  m_mainGroupOrigin = (PatternGroup)savedInfo.MainGroup.Clone();
              }
              m_templateList = savedInfo.TemplateList;
              if (m_mainGroup != null && m_templateList != null)
                  return true;
            }
            catch (Exception)
            {
                Console.WriteLine("Error loading main group of pattern scheme from : " + fileName);
            }
            return false;
		}
		#endregion

		public bool CheckMainGroup()
		{
			// Returns true when the scheme is invalid. The inner loop breaks at o==g, so each
			// unordered pair of elements is tested once.
			foreach(PatternElement o in m_mainGroup)
			{
				foreach(PatternElement g in m_mainGroup)
				{
					if(o==g) break;
					if (PatternElementIntersect(o, g,1))
						return true;
				}
			}
			PatternGroup g1 = (PatternGroup)m_mainGroup.Clone();
			PatternGroup g2 = (PatternGroup)m_mainGroup.Clone();
			Shifts shifts = CalculateShifts();
			g1.MoveShapeNoCheck(shifts.shift1);
			g2.MoveShapeNoCheck(shifts.shift2);
			// Copies shifted by shift1 and by shift2 must overlap neither the original group nor
			// each other.
			if (PatternGroupIntersect(g1, m_mainGroup))
				return true;
			if (PatternGroupIntersect(g2, m_mainGroup))
				return true;
			if (PatternGroupIntersect(g1, g2))
				return true;
			float sqrGroup = MainGroupSquare();
			PointF ax1 = shifts.shift1;
			// ax2 is shift2 turned by 90 degrees, so the dot product equals the cross product,
			// i.e. the parallelogram area. Shifts (10,0) and (0,5) give |-50| = 50, which must
			// match the summed element area within 0.1.
			PointF ax2 = new PointF(-shifts.shift2.Y,shifts.shift2.X);
			float sqrShift = Math.Abs(SMull(ax1,ax2));
			float tolerance = 0.1f;
			if (Math.Abs(sqrGroup-sqrShift) > tolerance)
				return true;
			return false;
		}

		private float MainGroupSquare()
		{
			float sum = 0;
			foreach(PatternElement o in m_mainGroup)
				sum += o.Size.Height * o.Size.Width ;
			return sum;
		}
		
		public void MoveMainGroup(PointF newPos)
		{
			// Moves the whole group so the centre of its first element lands on newPos; the group
			// must contain at least one element.
			RectangleF r = m_mainGroup[0].Rect;
			PointF p = new PointF(r.Left+r.Width/2, r.Top+r.Height/2);
			PointF shift = new PointF(newPos.X - p.X, newPos.Y - p.Y);
			m_mainGroup.MoveShapeNoCheck(shift);
		}

		/// <summary>
		/// Resize tempje
		/// </summary>
		public bool ResizeTemplate(int templateID, SizeF newSize)
		{
			// Only the first template with a matching number is resized; false means that template
			// is missing or there is no group or template list.
			if (m_mainGroup == null ||  m_templateList == null) return false;
			bool isPresent = false;
			SizeF oldSize = new SizeF(0, 0);
			foreach(ElementTemplate elemTempl in m_templateList)
			{
				if (elemTempl.Number == templateID)
				{
					isPresent = true;
					oldSize = new SizeF(elemTempl.Width,elemTempl.Height);
					elemTempl.Width = newSize.Width;
					elemTempl.Height = newSize.Height;
					break;
				}
			}
			if(!isPresent)
				return isPresent;
			foreach(PatternElement pElem in m_mainGroup)
			{
				if(pElem.Template==templateID)
				{
					if(oldSize!=pElem.UserSize)
					{	
						// Elements with a custom size keep their proportion to the template. For
						// example, template 10x10 resized to 20x10 turns a 5x10 element into
						// 10x10.
						pElem.UserSize = new SizeF(newSize.Width*pElem.UserSize.Width/oldSize.Width,
							newSize.Height*pElem.UserSize.Height/oldSize.Height);
						pElem.CreateMagnets();
					}
					else
					{
						pElem.UserSize = new SizeF(newSize.Width,newSize.Height);
						pElem.CreateMagnets();
					}
				}
			}
			// Element magnets are rebuilt before the group recomputes its size and magnet array.
			m_mainGroup.CountShapeSize();
			m_mainGroup.GenerateMagnetArray();
			return isPresent;
		}

		#region support functions
		float SMull(PointF p1, PointF p2)
		{
			return p1.X*p2.X + p1.Y* p2.Y;
		}

		/// <summary>
		/// CalculateShifts
		/// </summary>
		private Shifts CalculateShifts()
		{
			// Each snap value packs an element index times MagnetsCount plus a magnet index; a
			// shift is the vector from magnet m1 of element a1 to magnet a2 of element b2.
			int a1 = m_mainGroup.SnapedWithMagnet1/PatternElement.MagnetsCount;
			int m1 = m_mainGroup.SnapedWithMagnet1%PatternElement.MagnetsCount;
			int a2 = m_mainGroup.SnapedToMagnet1%PatternElement.MagnetsCount;
			int b2 = m_mainGroup.SnapedToMagnet1/PatternElement.MagnetsCount;
			PatternElement a = m_mainGroup[a1];
			PatternElement b = m_mainGroup[b2];
			float dax1 = b.PEMagnets[a2].Location.X - a.PEMagnets[m1].Location.X;
			float day1 = b.PEMagnets[a2].Location.Y - a.PEMagnets[m1].Location.Y;
			a1 = m_mainGroup.SnapedWithMagnet2/PatternElement.MagnetsCount;
			m1 = m_mainGroup.SnapedWithMagnet2%PatternElement.MagnetsCount;
			a2 = m_mainGroup.SnapedToMagnet2%PatternElement.MagnetsCount;
			b2 = m_mainGroup.SnapedToMagnet2/PatternElement.MagnetsCount;
			a = m_mainGroup[a1];
			PatternElement bb2 = m_mainGroup[b2];
			float dax2 = bb2.PEMagnets[a2].Location.X - a.PEMagnets[m1].Location.X;
			float day2 = bb2.PEMagnets[a2].Location.Y - a.PEMagnets[m1].Location.Y;
			return new Shifts() { shift1 = new PointF(dax1,day1), shift2 = new PointF(dax2,day2) };
		}

		private bool PatternGroupIntersect(PatternGroup g1, PatternGroup g2)
		{
			foreach(PatternElement o in g1)
			{
				foreach(PatternElement g in g2)
				{
					if (PatternElementIntersect(o, g, 1))
						return true;
				}
			}
			return false;
		}

		private bool PatternElementIntersect(PatternElement e1, PatternElement e2, float tolerance)
		{
			// Edge contact or an overlap thinner than the tolerance in either direction does not
			// count as intersection.
			if (RectangleF.Intersect(e1.Rect,e2.Rect) == RectangleF.Empty)
				return false;
			RectangleF r = RectangleF.Intersect(e1.Rect,e2.Rect);
			if ((r.Width < tolerance)||(r.Height < tolerance))
				return false;
			return true;
		}
        

		public void PullGroup()
		{
			m_mainGroup.PullElemnts(false);
		}
		#endregion

		#region helpers move group
		private PointF StepsToCenter(PointF centerPoint)
		{
			Shifts shifts = CalculateShifts();
			float x1 = shifts.shift1.X;
			float y1 = shifts.shift1.Y;
			float x2 = shifts.shift2.X;
			float y2 = shifts.shift2.Y;
			float xx = m_mainGroup.BoundingBoxLocation.X - centerPoint.X;
			float xy = m_mainGroup.BoundingBoxLocation.Y - centerPoint.Y;
			// Uses Cramer's rule to solve offset = sx*shift1 + sy*shift2, rounded to whole steps.
			// With shifts (10,0) and (0,5) and offset (23,-11): delta 50, sx = round(2.3) = 2, sy
			// = round(-2.2) = -2.
			float delta = x1 * y2 - y1 * x2;
			float deltaX = xx * y2 - xy * x2;
			float deltaY = x1 * xy - y1 * xx;
			float sx = (float)Math.Round(deltaX/delta);
			float sy = (float)Math.Round(deltaY/delta);
			return new PointF(sx,sy);
		}

		public void MoveToCenter(PointF centerPoint)
		{
			Shifts shifts = CalculateShifts();
			PointF steps = StepsToCenter(centerPoint);
			// Moving by whole multiples of the shifts keeps the same lattice; in the example the
			// offset becomes (3,-1).
			m_mainGroup.MoveShapeNoCheck(new PointF(-shifts.shift1.X*steps.X,-shifts.shift1.Y*steps.X));
			m_mainGroup.MoveShapeNoCheck(new PointF(-shifts.shift2.X*steps.Y,-shifts.shift2.Y*steps.Y));
		}

		#endregion
        /// <summary>
        /// add we must expand array
        /// </summary>
		private void AddGroupToArray(PatternGroup g, ArrayList arr)
		{
			foreach (PatternElement o in g)
			{
				// One FillItem is added per element, with angle counted in quarter turns from 0 to
				// 3.
				FillItem tfs = new FillItem();
				tfs.rect = o.Rect;
				tfs.templateIndex = o.ElementIndex;
				switch (o.Angle)
				{
					case Angles.a0:
						tfs.angle = 0;
						break;
					case Angles.a90:
						tfs.angle = 1;
						break;
					case Angles.a180:
						tfs.angle = 2;
						break;
					case Angles.a270:
						tfs.angle = 3;
						break;
					default:
						throw new NotSupportedException("not expected enum value");
				}
				// Any ExtraRotation value not listed leaves r at 0.
				int r = 0;
				switch (o.ExtraRotation)
				{
					case ExtraRotation.Rotate180:
						r = 2;
						break;
					case ExtraRotation.Rotate90:
						r = 1;
						break;
					case ExtraRotation.Rotate270:
						r = 3;
						break;
					case ExtraRotation.Random:
                        r = this.Rnd.Next(4);
						break;
				}
				// Only even numbers have meaning for square shapes
				if (o.Rect.Width != o.Rect.Height)
					r &= ~1;
				// Decompose into rotations by 90 degrees
				tfs.angle = (tfs.angle + r) % 4;
				// For example, a270 (3) plus Rotate180 (2) on a non-square element gives (3+2)%4 =
				// 1.
				arr.Add(tfs);
			}
		}


		#region serialization support
		/// <summary>
		/// The Random is not restored, so Rnd must be set again after deserialization.
		/// </summary>
		protected FillManager(SerializationInfo info, StreamingContext context)
		{
			m_mainGroup = (PatternGroup) info.GetValue("m_mainGroup", typeof(PatternGroup));
			m_mainGroupOrigin = (PatternGroup) info.GetValue("m_mainGroupOrigin", typeof(PatternGroup));
			m_templateList = (ArrayList) info.GetValue("m_templateList", typeof(ArrayList));
			
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_mainGroup", m_mainGroup);
			info.AddValue("m_mainGroupOrigin", m_mainGroupOrigin);
			info.AddValue("m_templateList", m_templateList);
		}
		#endregion

		protected override global::Priteza.Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<global::Priteza.Datamodel.Details.Common.DeepCloneable,global::Priteza.Datamodel.Details.Common.DeepCloneable> mapDict) 
		{
			return new FillManager(this, mapDict);
		}
		private FillManager(FillManager s, IDictionary<global::Priteza.Datamodel.Details.Common.DeepCloneable,global::Priteza.Datamodel.Details.Common.DeepCloneable> mapDict):base((global::Priteza.Datamodel.Details.Common.DeepCloneable) s, mapDict)
		{
			// The groups use Clone, independent of mapDict; templates go through DeepClone with
			// the shared map; Rnd is not copied, so the clone's Rnd is null.
			m_mainGroup = (s.m_mainGroup == null) ? null : s.m_mainGroup.Clone() as PatternGroup;
			m_mainGroupOrigin = (s.m_mainGroupOrigin == null) ? null : s.m_mainGroupOrigin.Clone() as PatternGroup;
			if (s.m_templateList != null)
			{
				m_templateList = new ArrayList();
				foreach(ElementTemplate x in s.m_templateList)
					m_templateList.Add(x.DeepClone(mapDict));
			}
		}
	}
}
