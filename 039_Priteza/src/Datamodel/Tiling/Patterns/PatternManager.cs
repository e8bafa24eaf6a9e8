using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Datamodel.Tiling.Patterns
{
	/// <summary>
	/// Keeps the shapes of the pattern editor (elements and groups) and does what involves more
	/// than one shape: selection, grouping, snapping and filling. In the editor Shapes[0] is the
	/// main group, Shapes[1] and Shapes[2] its two copies placed where the pattern repeats, and
	/// from Shapes[3] on comes the fill.
	/// </summary>
	public class PatternManager
	{
		private readonly Form m_parent;
		private List<IPattern> m_shapes = new List<IPattern>();
		private int m_lastElementIndex = -1;

		public PatternManager(Form parent)
		{
			m_parent = parent;
		}

		/// <summary>
		/// The form the shapes are drawn on; elements keep inside it.
		/// </summary>
		public Form Parent { get { return m_parent; } }

		/// <summary>
		/// The top level shapes.
		/// </summary>
		public List<IPattern> Shapes { get { return m_shapes; } }

		public int SelectedCount
		{
			get
			{
				int count = 0;
				foreach (IPattern shape in m_shapes)
				{
					if (shape.Selected)
						count++;
				}
				return count;
			}
		}

		/// <summary>
		/// The first selected shape, or null.
		/// </summary>
		public IPattern GetSelected()
		{
			foreach (IPattern shape in m_shapes)
			{
				if (shape.Selected)
					return shape;
			}
			return null;
		}

		public void ClearSelection()
		{
			foreach (IPattern shape in m_shapes)
				shape.Selected = false;
		}

		/// <summary>
		/// Selects every shape that overlaps the area.
		/// </summary>
		public void Select(Rectangle area)
		{
			foreach (IPattern shape in m_shapes)
			{
				if (shape.IntersectsWith(area))
					shape.Root.Selected = true;
			}
		}

		/// <summary>
		/// Adds a new element of the template at the default location; elements are numbered in
		/// the order they are added.
		/// </summary>
		public void Add(float width, float height, int template)
		{
			Add(new PatternElement(this, PatternElement.DefaultLocation, new SizeF(width, height), template, ++m_lastElementIndex));
		}

		public void Add(IPattern shape)
		{
			if (!m_shapes.Contains(shape))
				m_shapes.Add(shape);
		}

		public void Delete(IPattern shape)
		{
			m_shapes.Remove(shape);
		}

		public void ResetLastElementIndex()
		{
			m_lastElementIndex = -1;
		}

		/// <summary>
		/// Shapes with the same root move together and never block each other.
		/// </summary>
		public static bool AreGrouped(IPattern shape1, IPattern shape2)
		{
			return shape1.Root == shape2.Root;
		}

		#region Grouping
		/// <summary>
		/// Puts the selected shapes into one new group, in the order of Shapes, and snaps its
		/// elements to each other.
		/// </summary>
		public void PatternGroup()
		{
			ArrayList selected = new ArrayList();
			foreach (IPattern shape in m_shapes)
			{
				if (shape.Selected)
					selected.Add(shape);
			}
			if (selected.Count < 2)
				return;
			foreach (IPattern shape in selected)
				m_shapes.Remove(shape);
			PatternGroup group = new PatternGroup(this, selected);
			group.PullElemnts(true);
			m_shapes.Add(group);
			group.Selected = true;
		}

		public void GroupAll()
		{
			foreach (IPattern shape in m_shapes)
				shape.Selected = true;
			PatternGroup();
		}
		#endregion

		#region Snapping
		/// <summary>
		/// Finds the strongest pull of a near magnet of the targets on one of the element's
		/// magnets, and the shift that puts the two magnets on each other.
		/// </summary>
		internal static bool FindBestShift(PatternElement element, IEnumerable targets, out PointF shift)
		{
			double best = 0;
			shift = new PointF(0, 0);
			foreach (PatternElement target in targets)
			{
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
							shift = new PointF(to.Location.X - with.Location.X, to.Location.Y - with.Location.Y);
						}
					}
				}
			}
			return best > 0;
		}

		private static IEnumerable ElementsOf(IPattern shape)
		{
			return shape is PatternGroup ? (IEnumerable)shape : new object[] { shape };
		}

		/// <summary>
		/// Snaps the shape to the strongest near magnet of the shapes outside its group; the move
		/// is dropped when it would overlap another shape.
		/// </summary>
		public bool Pull(IPattern shape)
		{
			double best = 0;
			PointF bestShift = new PointF(0, 0);
			foreach (PatternElement element in ElementsOf(shape))
			{
				foreach (IPattern other in m_shapes)
				{
					if (AreGrouped(shape, other))
						continue;
					foreach (PatternElement target in ElementsOf(other))
					{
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
									bestShift = new PointF(to.Location.X - with.Location.X, to.Location.Y - with.Location.Y);
								}
							}
						}
					}
				}
			}
			if (best <= 0)
				return false;
			PointF before = shape.BoundingBoxLocation;
			shape.MoveShape(bestShift);
			return shape.BoundingBoxLocation != before || (bestShift.X == 0 && bestShift.Y == 0);
		}

		/// <summary>
		/// Corrects the shift of the element so that it stays on the parent form and, unless copy
		/// is set, stops flush against shapes outside its group. Returns true when the shift was
		/// changed.
		/// </summary>
		public bool Adapt(PatternElement element, ref PointF shift, bool copy)
		{
			bool changed = element.AdaptToParent(ref shift);
			if (!copy)
			{
				foreach (IPattern shape in m_shapes)
				{
					if (!AreGrouped(element, shape))
						changed |= shape.AdaptToMyself(element, ref shift);
				}
			}
			return changed;
		}

		/// <summary>
		/// Fills the snap table of the main group (Shapes[0]): for copy i (Shapes[1], Shapes[2])
		/// the strongest pair of near magnets, the copy's magnet as SnapedWithMagnet i and the
		/// main group's one as SnapedToMagnet i (-1 when none is near).
		/// </summary>
		public void GenerateGroupSnapTable()
		{
			PatternGroup main = (PatternGroup)m_shapes[0];
			main.GenerateMagnetArray();
			for (int i = 1; i < 3; i++)
			{
				PatternGroup copy = (PatternGroup)m_shapes[i];
				copy.GenerateMagnetArray();
				double best = 0;
				int with = -1, to = -1;
				for (int k = 0; k < copy.MagnetArray.Length; k++)
				{
					for (int l = 0; l < main.MagnetArray.Length; l++)
					{
						Magnet m1 = copy.MagnetArray[k];
						Magnet m2 = main.MagnetArray[l];
						if (m1 == null || m2 == null || !Magnet.AreNear(m2, m1))
							continue;
						double attraction = Magnet.GetAttraction(m2, m1);
						if (attraction > best)
						{
							best = attraction;
							with = k;
							to = l;
						}
					}
				}
				if (i == 1)
				{
					main.SnapedWithMagnet1 = with;
					main.SnapedToMagnet1 = to;
				}
				else
				{
					main.SnapedWithMagnet2 = with;
					main.SnapedToMagnet2 = to;
				}
			}
			main.SnapTableOfGroupsGenerated = true;
		}

		/// <summary>
		/// The shift that repeats the main group along its snap table entry, or the offset of the
		/// copy when the entry is not set.
		/// </summary>
		private static PointF RepeatShift(PatternGroup main, PatternGroup copy, int with, int to)
		{
			if (with == -1 || to == -1)
				return new PointF(copy.BoundingBoxLocation.X - main.BoundingBoxLocation.X, copy.BoundingBoxLocation.Y - main.BoundingBoxLocation.Y);
			PointF withLocation = main[with / PatternElement.MagnetsCount].PEMagnets[with % PatternElement.MagnetsCount].Location;
			PointF toLocation = main[to / PatternElement.MagnetsCount].PEMagnets[to % PatternElement.MagnetsCount].Location;
			return new PointF(toLocation.X - withLocation.X, toLocation.Y - withLocation.Y);
		}
		#endregion

		#region Filling
		/// <summary>
		/// Adds copies of the main group and of its two repeats (Shapes[3] to Shapes[5]), moved so
		/// that the main group's copy is centred in the editor's fill rectangle.
		/// </summary>
		public void MoveToCenter(PatternGroup main, PatternGroup main1, PatternGroup main2)
		{
			Rectangle rect = PatternEditorForm.bRect;
			PointF location = main.BoundingBoxLocation;
			SizeF size = main.ShapeSize();
			PointF toCenter = new PointF(rect.X + rect.Width / 2f - (location.X + size.Width / 2f), rect.Y + rect.Height / 2f - (location.Y + size.Height / 2f));
			PatternGroup center = (PatternGroup)main.Clone();
			center.MoveShapeNoCheck(toCenter);
			PatternGroup repeat1 = (PatternGroup)center.Clone();
			repeat1.MoveShapeNoCheck(RepeatShift(main, main1, main.SnapedWithMagnet1, main.SnapedToMagnet1));
			PatternGroup repeat2 = (PatternGroup)center.Clone();
			repeat2.MoveShapeNoCheck(RepeatShift(main, main2, main.SnapedWithMagnet2, main.SnapedToMagnet2));
			m_shapes.Add(center);
			m_shapes.Add(repeat1);
			m_shapes.Add(repeat2);
		}

		/// <summary>
		/// Repeats the first group over the editor's fill rectangle along the offsets of the other
		/// two, adding each copy that overlaps the rectangle. Nothing is added when the offsets
		/// are parallel.
		/// </summary>
		public void FillWithShapes(PatternGroup main, PatternGroup main1, PatternGroup main2)
		{
			RectangleF rect = PatternEditorForm.bRect;
			PointF d1 = new PointF(main1.BoundingBoxLocation.X - main.BoundingBoxLocation.X, main1.BoundingBoxLocation.Y - main.BoundingBoxLocation.Y);
			PointF d2 = new PointF(main2.BoundingBoxLocation.X - main.BoundingBoxLocation.X, main2.BoundingBoxLocation.Y - main.BoundingBoxLocation.Y);
			if (Math.Abs(d1.X * d2.Y - d1.Y * d2.X) < 1)
				return;
			Hashtable visited = new Hashtable();
			Queue queue = new Queue();
			queue.Enqueue(new Point(0, 0));
			visited[new Point(0, 0)] = true;
			while (queue.Count > 0)
			{
				Point step = (Point)queue.Dequeue();
				PatternGroup copy = (PatternGroup)main.Clone();
				copy.MoveShapeNoCheck(new PointF(d1.X * step.X + d2.X * step.Y, d1.Y * step.X + d2.Y * step.Y));
				if (!copy.AdaptToRect(rect, MagnetAdaptation.AdaptRectStrict))
					continue;
				// (0,0), (1,0) and (0,1) are the three groups already there.
				if (!(step.Y == 0 && (step.X == 0 || step.X == 1)) && !(step.X == 0 && step.Y == 1))
					m_shapes.Add(copy);
				foreach (Point next in new Point[] { new Point(step.X + 1, step.Y), new Point(step.X - 1, step.Y), new Point(step.X, step.Y + 1), new Point(step.X, step.Y - 1) })
				{
					if (visited.ContainsKey(next))
						continue;
					visited[next] = true;
					queue.Enqueue(next);
				}
			}
		}
		#endregion
	}
}
