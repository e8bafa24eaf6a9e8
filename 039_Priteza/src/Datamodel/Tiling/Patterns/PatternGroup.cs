using System;
using System.Collections;
using System.Drawing;

namespace Priteza.Datamodel.Tiling.Patterns
{
	/// <summary>
	/// A group of pattern shapes (elements or other groups) that moves, snaps and is drawn as one.
	/// Enumerating the group and its indexer give the pattern elements of the whole tree, depth
	/// first in item order; Items holds the direct members.
	/// The snap table (SnapedWithMagnet1/2, SnapedToMagnet1/2) numbers magnets across the group
	/// as elementIndex * PatternElement.MagnetsCount + magnet number: the "with" magnet lies on the
	/// copy that repeats the group, the "to" magnet on this group, -1 when not set.
	/// </summary>
	[Serializable]
	public class PatternGroup : IPattern, IEnumerable
	{
		#region Fields
		private ArrayList m_items = new ArrayList();
		private PatternGroup m_group;
		private GroupType m_typeOfGroup = GroupType.slave;
		private int m_snapedWithMagnet1 = -1;
		private int m_snapedToMagnet1 = -1;
		private int m_snapedWithMagnet2 = -1;
		private int m_snapedToMagnet2 = -1;
		private bool m_snapTableOfGroupsGenerated;
		private bool m_selected;
		private bool m_dragged;
		private Color m_color = Color.Red;
		private SizeF m_size;
		private PointF m_mouseDwn = new PointF(0, 0);

		[NonSerialized]
		private PatternManager m_manager;
		[NonSerialized]
		private Magnet[] m_magnetArray;
		#endregion

		/// <summary>
		/// Makes the shapes members of a new group; each of them gets the group as its owner.
		/// </summary>
		public PatternGroup(PatternManager manager, IEnumerable items)
		{
			m_manager = manager;
			foreach (IPattern item in items)
			{
				m_items.Add(item);
				item.Owner = this;
			}
			CountShapeSize();
			GenerateMagnetArray();
		}

		#region Properties
		/// <summary>
		/// The direct members of the group.
		/// </summary>
		public ArrayList Items { get { return m_items; } }

		/// <summary>
		/// The pattern element at this position of the depth-first element order.
		/// </summary>
		public PatternElement this[int index] { get { return (PatternElement)Elements()[index]; } }

		public PatternManager Manager
		{
			get { return m_manager; }
			set
			{
				m_manager = value;
				foreach (IPattern item in m_items)
				{
					if (item is PatternGroup)
						((PatternGroup)item).Manager = value;
					else
						((PatternElement)item).Manager = value;
				}
			}
		}

		public GroupType TypeOfGroup { get { return m_typeOfGroup; } set { m_typeOfGroup = value; } }

		public int SnapedWithMagnet1 { get { return m_snapedWithMagnet1; } set { m_snapedWithMagnet1 = value; } }
		public int SnapedToMagnet1 { get { return m_snapedToMagnet1; } set { m_snapedToMagnet1 = value; } }
		public int SnapedWithMagnet2 { get { return m_snapedWithMagnet2; } set { m_snapedWithMagnet2 = value; } }
		public int SnapedToMagnet2 { get { return m_snapedToMagnet2; } set { m_snapedToMagnet2 = value; } }

		public bool SnapTableOfGroupsGenerated { get { return m_snapTableOfGroupsGenerated; } set { m_snapTableOfGroupsGenerated = value; } }

		/// <summary>
		/// All magnets of the group's elements, at elementIndex * MagnetsCount + magnet number.
		/// </summary>
		public Magnet[] MagnetArray
		{
			get
			{
				if (m_magnetArray == null)
					GenerateMagnetArray();
				return m_magnetArray;
			}
		}

		public PointF MouseDwn { get { return m_mouseDwn; } set { m_mouseDwn = value; } }

		public bool IsGroup { get { return true; } }

		/// <summary>
		/// Upper left corner of the box around all elements.
		/// </summary>
		public PointF BoundingBoxLocation
		{
			get
			{
				RectangleF box = Bounds();
				return box.Location;
			}
		}

		/// <summary>
		/// Selecting the group selects its members too, so that they draw their magnets.
		/// </summary>
		public bool Selected
		{
			get { return m_selected; }
			set
			{
				m_selected = value;
				foreach (IPattern item in m_items)
					item.Selected = value;
			}
		}

		public PatternGroup Owner { get { return m_group; } set { m_group = value; } }

		public IPattern Root { get { return m_group != null ? m_group.Root : this; } }

		/// <summary>
		/// Number of pattern elements in the group, nested groups included.
		/// </summary>
		public int Count { get { return Elements().Count; } }

		public bool IsDragged { get { return m_dragged; } set { m_dragged = value; } }

		/// <summary>
		/// Setting the colour paints every member with it.
		/// </summary>
		public Color ShapeColor
		{
			get { return m_color; }
			set
			{
				m_color = value;
				foreach (IPattern item in m_items)
					item.ShapeColor = value;
			}
		}
		#endregion

		#region Elements and magnets
		private ArrayList Elements()
		{
			ArrayList res = new ArrayList();
			foreach (IPattern item in m_items)
			{
				if (item is PatternGroup)
					res.AddRange(((PatternGroup)item).Elements());
				else
					res.Add(item);
			}
			return res;
		}

		public IEnumerator GetEnumerator()
		{
			return Elements().GetEnumerator();
		}

		private RectangleF Bounds()
		{
			RectangleF box = RectangleF.Empty;
			bool first = true;
			foreach (PatternElement element in Elements())
			{
				box = first ? element.Rect : RectangleF.Union(box, element.Rect);
				first = false;
			}
			return box;
		}

		/// <summary>
		/// Stores the size of the box around all elements; call it after elements change size.
		/// </summary>
		public void CountShapeSize()
		{
			m_size = Bounds().Size;
		}

		/// <summary>
		/// Rebuilds the group's magnet array; call it after elements recreate their magnets.
		/// </summary>
		public void GenerateMagnetArray()
		{
			ArrayList elements = Elements();
			m_magnetArray = new Magnet[elements.Count * PatternElement.MagnetsCount];
			for (int i = 0; i < elements.Count; i++)
			{
				foreach (Magnet magnet in ((PatternElement)elements[i]).PEMagnets)
					m_magnetArray[i * PatternElement.MagnetsCount + magnet.Number] = magnet;
			}
		}
		#endregion

		#region Moving
		public bool AdaptToMyself(PatternElement friend, ref PointF shift)
		{
			bool res = false;
			foreach (PatternElement element in Elements())
				res |= element.AdaptToMyself(friend, ref shift);
			return res;
		}

		public void TryToMove(PointF shift, bool copy)
		{
			// Same 64-round limit as for a single element.
			int i = 64;
			while (CorrectShift(ref shift, copy))
			{
				if (--i == 0)
					break;
			}
			MoveShape(shift);
		}

		public bool CorrectShift(ref PointF shift, bool copy)
		{
			bool res = false;
			foreach (PatternElement element in Elements())
				res |= element.CorrectShift(ref shift, copy);
			return res;
		}

		/// <summary>
		/// Moves the whole group; an overlap of any element with a shape outside the group cancels
		/// the move.
		/// </summary>
		public void MoveShape(PointF shift)
		{
			if (m_manager != null)
			{
				foreach (PatternElement element in Elements())
				{
					RectangleF moved = new RectangleF(element.Rect.X + shift.X, element.Rect.Y + shift.Y, element.Rect.Width, element.Rect.Height);
					foreach (IPattern shape in m_manager.Shapes)
					{
						if (!PatternManager.AreGrouped(this, shape) && shape.IntersectsWith(moved))
							shift.X = shift.Y = 0;
					}
				}
			}
			MoveShapeNoCheck(shift);
		}

		public void MoveShapeNoCheck(PointF shift)
		{
			foreach (PatternElement element in Elements())
				element.MoveShapeNoCheck(shift);
		}

		public bool CanMove(ref PointF shift)
		{
			foreach (PatternElement element in Elements())
			{
				if (!element.CanMove(ref shift))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Tells whether the group, left where it is, overlaps the rectangle.
		/// AdaptRectStrict: an element must overlap it by at least 1 unit in both directions.
		/// </summary>
		public bool AdaptToRect(RectangleF rect, MagnetAdaptation adaptation)
		{
			foreach (PatternElement element in Elements())
			{
				if (element.IntersectsWith(rect))
					return true;
			}
			return false;
		}
		#endregion

		#region Pulling
		/// <summary>
		/// Pulls the shape to the nearest magnet of the group's elements and moves it there.
		/// </summary>
		public bool PullTo(PatternElement shape)
		{
			PointF shift;
			if (!PatternManager.FindBestShift(shape, Elements(), out shift))
				return false;
			shape.MoveShapeNoCheck(shift);
			return true;
		}

		/// <summary>
		/// Puts lost elements back on their snap places, then snaps the group to other shapes.
		/// </summary>
		public bool Pull()
		{
			PullElemnts(false);
			return m_manager != null && m_manager.Pull(this);
		}

		/// <summary>
		/// Moves every snapped member element so that its SnapedWithMagnet lies on the
		/// SnapedToMagnet of the element it is snapped to. With recalculate the snap data are first
		/// found again: each element snaps to the strongest near magnet of an element before it in
		/// Items (the first one stays in place), so the snap data never form a cycle.
		/// </summary>
		public void PullElemnts(bool recalculate)
		{
			foreach (IPattern item in m_items)
			{
				if (item is PatternGroup)
					((PatternGroup)item).PullElemnts(recalculate);
			}
			for (int i = 0; i < m_items.Count; i++)
			{
				PatternElement element = m_items[i] as PatternElement;
				if (element == null)
					continue;
				if (recalculate)
					FindSnap(element, i);
				if (!element.Pulled)
					continue;
				PatternElement target = (PatternElement)m_items[element.SnapedToElement];
				PointF to = target.PEMagnets[element.SnapedToMagnet].Location;
				PointF with = element.PEMagnets[element.SnapedWithMagnet].Location;
				element.MoveShapeNoCheck(new PointF(to.X - with.X, to.Y - with.Y));
			}
			CountShapeSize();
			GenerateMagnetArray();
		}

		private void FindSnap(PatternElement element, int index)
		{
			double best = 0;
			element.Pulled = false;
			element.SnapedToElement = -1;
			element.SnapedToMagnet = -1;
			element.SnapedWithMagnet = -1;
			for (int j = 0; j < index; j++)
			{
				PatternElement target = m_items[j] as PatternElement;
				if (target == null)
					continue;
				foreach (Magnet with in element.PEMagnets)
				{
					foreach (Magnet to in target.PEMagnets)
					{
						if (!Magnet.AreNear(to, with))
							continue;
						double attraction = Magnet.GetAttraction(to, with);
						if (attraction > best)
						{
							best = attraction;
							element.Pulled = true;
							element.SnapedToElement = j;
							element.SnapedToMagnet = to.Number;
							element.SnapedWithMagnet = with.Number;
						}
					}
				}
			}
		}
		#endregion

		#region Structure
		/// <summary>
		/// Empties the group: every member is destroyed and loses its owner.
		/// </summary>
		public void Destroy()
		{
			foreach (IPattern item in m_items)
				item.Destroy();
			m_items.Clear();
			m_group = null;
		}

		/// <summary>
		/// The members become shapes of their own and the group leaves the manager.
		/// </summary>
		public void Ungroup()
		{
			foreach (IPattern item in m_items)
			{
				item.Owner = null;
				m_manager.Add(item);
			}
			m_items.Clear();
			m_manager.Delete(this);
		}

		public void Detach()
		{
			Owner = null;
			m_manager.Add((IPattern)this);
		}

		/// <summary>
		/// Copies members, snap table, type and colour; the copy is not selected and has no owner.
		/// </summary>
		public IPattern Clone()
		{
			ArrayList items = new ArrayList();
			foreach (IPattern item in m_items)
				items.Add(item.Clone());
			PatternGroup res = new PatternGroup(m_manager, items);
			res.m_typeOfGroup = m_typeOfGroup;
			res.m_snapedWithMagnet1 = m_snapedWithMagnet1;
			res.m_snapedToMagnet1 = m_snapedToMagnet1;
			res.m_snapedWithMagnet2 = m_snapedWithMagnet2;
			res.m_snapedToMagnet2 = m_snapedToMagnet2;
			res.m_snapTableOfGroupsGenerated = m_snapTableOfGroupsGenerated;
			res.m_color = m_color;
			return res;
		}

		public void DeleteShape()
		{
			IPattern root = this.Root;
			root.Destroy();
			m_manager.Delete(root);
		}
		#endregion

		#region Drawing and hit tests
		public bool IntersectsWith(RectangleF rect)
		{
			foreach (IPattern item in m_items)
			{
				if (item.IntersectsWith(rect))
					return true;
			}
			return false;
		}

		public void ShapeDraw(Graphics graphics, bool loadChecked, bool showMagnets)
		{
			foreach (IPattern item in m_items)
				item.ShapeDraw(graphics, loadChecked, showMagnets);
		}

		public bool Contain(PointF p)
		{
			foreach (IPattern item in m_items)
			{
				if (item.Contain(p))
					return true;
			}
			return false;
		}

		public SizeF ShapeSize()
		{
			return m_size;
		}
		#endregion
	}
}
