using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Priteza.Datamodel.Tiling.Patterns
{
#pragma warning disable SYSLIB0050 // Type or member is obsolete
	// Saved through ISerializable; m_tileAngle, m_manager and m_extraRotation are not written by
	// GetObjectData, so after restore they keep their defaults and Manager must be set again
	// before any move, pull or delete.
	[Serializable]
#pragma warning restore SYSLIB0050 // Type or member is obsolete
	public class PatternElement : IPattern, ISerializable
	{
		#region Fields
		[NonSerialized]
		private Angles m_tileAngle;

		/// <summary>
		/// -1 means no index assigned; ShapeDraw adds 50 to it to pick a KnownColor for the fill.
		/// </summary>
		private int m_elementIndex = -1;
		private int m_template = -1;
		
		private Angles m_angle;
		
		private PointF m_location;
		private SizeF m_size;

		private Magnets m_magnets;

		private bool m_pulled;
		private bool m_dragged;
		/// <summary>
		/// The snap and pull indices use -1 for "not attached"; Detach puts the three snap fields
		/// back to -1.
		/// </summary>
		private int m_snapedToMagnet = -1;
		private int m_snapedWithMagnet = -1;
		private int m_snapedToElement = -1;
		private int m_pulledMagnetTo = -1;
		
		private Color m_color;
		private bool m_selected;
		private PatternGroup m_group;
		private PointF m_mouseDwn = new PointF(0, 0);

		[NonSerialized]
		private PatternManager m_manager;
		
		/// <summary>
		/// Working state for pulling: the strongest attraction found so far and the shift that
		/// would realise it.
		/// </summary>
		private BestPosition m_bestPosition;

		private ExtraRotation m_extraRotation = ExtraRotation.Random;

		/// <summary>
		/// constructor  initializes  parameters
		/// </summary>
		/// <param name="manager"></param>
		/// <param name="location"></param>
		/// <param name="size"></param>
		/// <param name="template"></param>
		/// <param name="elementIndex"></param>
		public PatternElement(PatternManager manager, PointF location, SizeF size, int template, int elementIndex)
		{
			// Location and size must be set before CreateMagnets, because the magnets are placed
			// from them.
			m_location = location;
			m_size = size;
			m_manager = manager;
			CreateMagnets();
			m_color = Color.Red;
			m_template = template;
			m_elementIndex = elementIndex;
		}

		/// <summary>
		/// Copy constructor used by Clone. Magnets are rebuilt at the copied location rather than
		/// shared; group, selection and drag state are not copied, so a clone starts free and
		/// unselected.
		/// </summary>
		private PatternElement(PatternElement other)
		{
			m_location = other.m_location;
			m_size = other.m_size;
			m_manager = other.m_manager;
			m_template = other.m_template;

			CreateMagnets();
			m_color = other.m_color;
			this.Angle = other.Angle;
			m_pulled = other.m_pulled;
			m_pulledMagnetTo = other.m_pulledMagnetTo;
			m_snapedToElement = other.m_snapedToElement;
			m_snapedToMagnet = other.m_snapedToMagnet;
			m_snapedWithMagnet = other.m_snapedWithMagnet;
			m_elementIndex = other.m_elementIndex;
			m_extraRotation = other.m_extraRotation;
		}

		public Angles TileAngle { get => m_tileAngle; set => m_tileAngle = value; }

		/// <summary>
		/// Property to set up and get the value of the element's index
		/// </summary>
		public int ElementIndex { get { return m_elementIndex; } set { m_elementIndex = value; } }

		/// <summary>
		/// Property to set up and get the value of the template
		/// </summary>
		public int Template { get { return m_template; } set { m_template = value; } }

		/// <summary>
		/// Property to get and set an element angle, using the enum Angles
		/// </summary>
		public Angles Angle { get { return m_angle; } set { m_angle = value; } }

		/// <summary>
		/// Property to return the size of an element considering the angle
		/// </summary>
		public SizeF UserSize
		{
			get
			{
				// At 90 and 270 degrees width and height trade places, so UserSize reports the
				// size as laid out; the setter swaps back so m_size always keeps the unrotated
				// size.
				if (m_angle == Angles.a0 || m_angle == Angles.a180) return m_size;
				else
					return new SizeF(m_size.Height, m_size.Width);
			}
			set
			{
				if (this.Angle == Angles.a0 || this.Angle == Angles.a180) m_size = value;
				else
					m_size = new SizeF(value.Height, value.Width);
			}
		}

		
		/// <summary>
		/// Property to get the magnet Index where the element has been snapped
		/// </summary>
		public int SnapedToMagnet
		{
			get
			{
				return m_snapedToMagnet;
			}
			set
			{
				
					m_snapedToMagnet = value;
				
			}
		}
		/// <summary>
		/// Property to set or get the magnet(me) with which it has attached
		/// </summary>
		public int SnapedWithMagnet
		{
			get
			{
				return m_snapedWithMagnet;
			}
			set
			{
				m_snapedWithMagnet = value;
			}
		}
		/// <summary>
		/// Property to set or get the element(me) to which it has attached
		/// </summary>
		public int SnapedToElement
		{

			get
			{
				return m_snapedToElement;
			}
			set
			{
				
					m_snapedToElement = value;

			}
		}

		/// <summary>
		/// Property to get or set an element's location
		/// </summary>
		public PointF BoundingBoxLocation
		{
			get
			{
				return m_location;
			}
			set
			{
				m_location = value;
			}
		}

		/// <summary>
		/// Property to get or set an element's size
		/// </summary>
		public SizeF Size
		{
			get { return m_size; }
			set { m_size = value; }
		}

		/// <summary>
		/// Property to get an element's magnets
		/// </summary>
		public Magnets PEMagnets
		{
			get { return m_magnets; }
		}
		/// <summary>
		/// Property to get the corners quantity
		/// </summary>
		public static int CornerCount { get { return 4; } }
		/// <summary>
		/// Property to get the magnets count
		/// </summary>
		public static int MagnetsCount { get { return 8; } }





		/// <summary>
		/// Property to get or set the pull
		/// </summary>
		public bool Pulled
		{
			get
			{
				return m_pulled;
			}
			set
			{
			
					m_pulled = value;
				
			}
		}

		/// <summary>
		/// Property to get or set an element's magnet where it has been pulled a shape
		/// </summary>
		public int PulledMagnetTo
		{
			get { return m_pulledMagnetTo; }
			set { m_pulledMagnetTo = value; }
		}
		/// <summary>
		/// Property to get or set the color of the element
		/// </summary>
		public Color ShapeColor
		{
			get { return m_color; }
			set { m_color = value; }
		}

		public PointF MouseDwn { get => m_mouseDwn; set => m_mouseDwn = value; }
		public int Count
		{
			get { return 1; }
		}
		/// <summary>
		/// Property to get or set if it's selected or not
		/// </summary>
		public bool Selected
		{
			get { return m_selected; }
			set
			{

				m_selected = value;

			}
		}

		/// <summary>
		/// Property to get if it's a group or not
		/// </summary>
		public bool IsGroup
		{
			get { return false; }
		}
		/// <summary>
		/// Property to get or set a group related to the element
		/// </summary>
		public PatternGroup Owner
		{
			get { return m_group; }
			set { m_group = value; }
		}
		/// <summary>
		/// Property to get or set if it's being dragged
		/// </summary>
		public bool IsDragged
		{
			get { return m_dragged; }
			set { m_dragged = value; }
		}

		public ExtraRotation ExtraRotation { get => m_extraRotation; set => m_extraRotation = value; }

		/// <summary>
		/// Property to get the root element. which is the group 
		/// </summary>
		public IPattern Root
		{
			get
			{
				return m_group != null ? m_group.Root : this;
			}
		}

		public PatternManager Manager
		{
			get { return m_manager; }
			set { m_manager = value; }
		}
		/// <summary>
		/// Property to get the default location of an element
		/// </summary>
		public static PointF DefaultLocation
		{

			get { return new PointF(0, 0); }
		}

		public RectangleF Rect
		{
			get
			{
				// Built from the stored m_size, not from UserSize, so overlap tests use the
				// unrotated dimensions.
				return new RectangleF(m_location, m_size);
			}
		}

		public BestPosition PEBestPosition { get => m_bestPosition; set => m_bestPosition = value; }

		/// <summary>
		/// Method to try to pull a shape to other shape
		/// </summary>
		/// <returns>boolean</returns>
		public bool Pull()
		{
			// The best position is cleared first so the manager's search starts from zero weight
			// and any attraction found beats it.
			m_bestPosition.m_shift = new PointF(0, 0);
			m_bestPosition.m_weight = 0.0;
			return m_manager.Pull(this);
		}

		/// <summary>
		/// Method to Pull without a position change
		/// </summary>
		/// <param name="pulledShape"></param>
		/// <returns></returns>
		public bool PullToNoMove(PatternElement pulledShape)
		{
			// Same search as PullTo, but it only records the best shift on pulledShape and never
			// moves it.
			var result = false;
			pulledShape.m_bestPosition.m_weight = 0;
			m_bestPosition.m_weight = 0;
			for (int i = 0; i != pulledShape.m_magnets.Count; i++)
			{
				var m1 = pulledShape.m_magnets[i];
				for (int j = 0; j != m_magnets.Count; j++)
				{
					var m2 = m_magnets[j];
					if (Magnet.AreNear(m2, m1))
					{
						var tmp = Magnet.GetAttraction(m2, m1);
						// Only a strictly stronger attraction replaces the current best, so on a
						// tie the first magnet pair found wins.
						if (pulledShape.m_bestPosition.m_weight < tmp)
						{
							pulledShape.m_bestPosition.m_weight = tmp;
							pulledShape.m_bestPosition.m_shift = GetVector(m1.Location, m2.Location);
							result = true;
							pulledShape.m_pulledMagnetTo = i;
							m_pulledMagnetTo = j;
						}
					}
				}
			}
			// When no pair is near, both pulled-magnet indices are put back to -1.
			if (!result)
			{
				pulledShape.m_pulledMagnetTo = -1;
				m_pulledMagnetTo = -1;
			}

			return result;
		}


		/// <summary>
		/// Method to pull a element to another
		/// </summary>
		/// <param name="pulledShape">PatternElement</param>
		/// <returns></returns>
		public bool PullTo(PatternElement pulledShape)
		{
			var result = false;

			for (int i = 0; i != pulledShape.m_magnets.Count; i++)
			{
				var m1 = pulledShape.m_magnets[i];
				for (int j = 0; j != m_magnets.Count; j++)
				{
					var m2 = m_magnets[j];
					if (Magnet.AreNear(m2, m1))
					{
						var tmp = Magnet.GetAttraction(m2, m1);
						if (pulledShape.m_bestPosition.m_weight < tmp)
						{
							pulledShape.m_bestPosition.m_weight = tmp;
							pulledShape.m_bestPosition.m_shift = GetVector(m1.Location, m2.Location);
							result = true;
							pulledShape.m_pulledMagnetTo = i;
							m_pulledMagnetTo = j;
						}
					}
				}
			}
			// The move happens even when nothing was found; the shift is then the one already
			// stored in the best position, which is zero after Pull.
			pulledShape.MoveShapeNoCheck(pulledShape.m_bestPosition.m_shift);

			if (!result)
			{
				pulledShape.m_pulledMagnetTo = -1;
				m_pulledMagnetTo = -1;
			}

			return result;
		}
		/// <summary>
		/// Method to adapt the shape's element to the parent
		/// </summary>
		/// <param name="shift"></param>
		/// <returns></returns>
		public bool AdaptToParent(ref PointF shift)
		{
			// Clamps the shift so the box stays on the parent. The right limit keeps an extra 176
			// clear of the right edge; the bottom limit has no such margin. For example, with a
			// width of 1000, a tile 100 wide and X at 700, a shift of +100 is cut to +24, because
			// the limit is 1000-100-176 = 724.
			PointF resBBLoc = new PointF(BoundingBoxLocation.X + shift.X, BoundingBoxLocation.Y + shift.Y);
			if (resBBLoc.X < 0)
			{
				shift.X -= resBBLoc.X;
			}
			else if (resBBLoc.X > m_manager.Parent.Width - m_size.Width - 176)
			{
				shift.X -= (resBBLoc.X - (m_manager.Parent.Width - m_size.Width - 176));
			}

			if (resBBLoc.Y < 0)
			{
				shift.Y -= resBBLoc.Y;
			}
			else if (resBBLoc.Y > m_manager.Parent.Height - m_size.Height)
			{
				shift.Y -= (resBBLoc.Y - (m_manager.Parent.Height - m_size.Height));
			}

			// Returns true when the shift had to be changed.
			return (((resBBLoc.X - BoundingBoxLocation.X) != shift.X) || ((resBBLoc.Y - BoundingBoxLocation.Y) != shift.Y));
		}

		/// <summary>
		/// Method to adapt a shape to itself
		/// </summary>
		/// <param name="friend"></param>
		/// <param name="shift"></param>
		/// <returns></returns>
		public bool AdaptToMyself(PatternElement friend, ref PointF shift)
		{
			// Roles reversed: friend is the one moved, and this element is the obstacle.
			return friend.AdaptTo(this, ref shift);
		}

		/// <summary>
		/// Method to adapt the shape to the friend
		/// </summary>
		/// <param name="friend"></param>
		/// <param name="shift"></param>
		/// <returns></returns>
		private bool AdaptTo(PatternElement friend, ref PointF shift)
		{

			// Tests the box after the move. If it hits friend, the Y part is taken out so that X
			// can be checked alone, then X and Y are each cut so the box stops flush against
			// friend.
			PointF resBBLoc = new PointF(BoundingBoxLocation.X + shift.X, BoundingBoxLocation.Y + shift.Y);
			RectangleF shift1 = new RectangleF(resBBLoc, this.m_size);

			if (friend.Rect.IntersectsWith(shift1))
			{
				shift1.Y -= shift.Y;

				if (friend.Rect.IntersectsWith(shift1))
				{
					float t;
					// When the box starts right of friend, X stops at friend's right edge;
					// otherwise it stops at friend's left edge. The result can have the opposite
					// sign to the requested shift.
					if (BoundingBoxLocation.X >= friend.m_location.X + friend.m_size.Width)
						t = friend.m_location.X + friend.m_size.Width - BoundingBoxLocation.X;
					else
						t = friend.m_location.X - (BoundingBoxLocation.X + m_size.Width);

					shift.X = t;
					resBBLoc.X = BoundingBoxLocation.X + shift.X;

				}
				shift1.Location = resBBLoc;
				if (friend.Rect.IntersectsWith(shift1))
				{
					float tt;
					if (BoundingBoxLocation.Y >= friend.m_location.Y + friend.m_size.Height)
						tt = friend.m_location.Y + friend.m_size.Height - BoundingBoxLocation.Y;
					else
						tt = friend.m_location.Y - (BoundingBoxLocation.Y + m_size.Height);

					shift.Y = tt;
				}
				// True means friend was in the way and the shift was altered.
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// Method to correct the value of the move
		/// </summary>
		/// <param name="shift"></param>
		/// <param name="copy"></param>
		/// <returns></returns>
		public bool CorrectShift(ref PointF shift, bool copy)
		{
			var x = shift.X;
			var y = shift.Y;
			// The || short-circuits: when X had to be corrected, Y is not checked this round, and
			// the loop in TryToMove picks it up on the next pass.
			var b = ShiftX(ref x, copy) || ShiftY(ref y, copy);
			shift.X = x;
			shift.Y = y;
			return b;
		}

		/// <summary>
		/// Method to try to change the shape
		/// </summary>
		/// <param name="shift"></param>
		/// <param name="copy"></param>
		public void TryToMove(PointF shift, bool copy)
		{
			// Limit of 64 correction rounds, so corrections that keep triggering each other cannot
			// hang the move; after the limit the shift as it stands is still tried.
			int i = 64;
			while (CorrectShift(ref shift, copy))
			{
				if (--i == 0)
				{//Time out
					break;
				}
			}

			MoveShape(shift);
		}

		/// <summary>
		/// Method to move the shape
		/// </summary>
		/// <param name="shift"></param>
		public void MoveShapeNoCheck(PointF shift)
		{
			m_location.X += shift.X;
			m_location.Y += shift.Y;

			// The magnets hold absolute positions and must move with the box, or later snapping
			// would use stale points.
			foreach (Magnet magnet in m_magnets)
			{
				magnet.Location = new PointF(magnet.Location.X + shift.X, magnet.Location.Y + shift.Y);
			}
		}
		/// <summary>
		/// Method to move the shape
		/// </summary>
		/// <param name="shift"></param>
		public void MoveShape(PointF shift)
		{
			if (m_manager != null)
			{
				var rr = new RectangleF(m_location.X + shift.X, m_location.Y + shift.Y, m_size.Width, m_size.Height);
				// Any overlap with a shape that is not in the same group cancels the whole move,
				// with no partial slide.
				foreach (var shape in m_manager.Shapes)
				{
					if (!PatternManager.AreGrouped(this, shape) && shape.IntersectsWith(rr))
					{
						shift.X = shift.Y = 0;
					}

				}
			}

			m_location.X += shift.X;
			m_location.Y += shift.Y;

			foreach (Magnet magnet in m_magnets)
			{
				magnet.Location = new PointF(magnet.Location.X + shift.X, magnet.Location.Y + shift.Y);
			}
		}

		/// <summary>
		/// Same overlap test as MoveShape, but it only zeroes the shift and reports the result
		/// without moving anything.
		/// </summary>
		public bool CanMove(ref PointF shift)
		{
			var rr = new RectangleF(m_location.X + shift.X, m_location.Y + shift.Y, m_size.Width, m_size.Height);
			foreach (var shape in m_manager.Shapes)
			{
				if (!PatternManager.AreGrouped(this, shape) && shape.IntersectsWith(rr))
				{
					shift.X = shift.Y = 0;
					return false;
				}

			}
			return true;
		}

		/// <summary>
		/// Method to movee the shape on X axis
		/// </summary>
		/// <param name="x"></param>
		/// <param name="copy"></param>
		/// <returns></returns>
		private bool ShiftX(ref float x, bool copy)
		{
			var shift = new PointF(x, 0);
			var res = m_manager.Adapt(this, ref shift, copy);
			x = shift.X;
			return res;
		}
		/// <summary>
		/// Method to movee the shape on Y axis
		/// </summary>
		/// <param name="y"></param>
		/// <param name="copy"></param>
		/// <returns></returns>
		private bool ShiftY(ref float y, bool copy)
		{
			var shift = new PointF(0, y);
			var res = m_manager.Adapt(this, ref shift, copy);
			y = shift.Y;
			return res;
		}

		/// <summary>
		/// Method to get the sape's sizeF
		/// </summary>
		/// <returns></returns>
		public SizeF ShapeSize()
		{
			return m_size;
		}

		/// <summary>
		/// Method to destroy a shape
		/// </summary>
		public void DeleteShape()
		{
			// Deleting removes the whole root, that is the outermost group, and not just this
			// tile.
			this.Root.Destroy();
			m_manager.Delete(this.Root);

		}
		/// <summary>
		/// Method to clone a shape
		/// </summary>
		/// <returns></returns>
		public IPattern Clone()
		{
			return new PatternElement(this);
		}

		public void ShapeDraw(Graphics graphics, bool loadChecked, bool showMagnets)
		{

				// The fill colour is taken from the KnownColor values, offset from the element
				// index by 50.
				var pb = new Pen(Color.FromKnownColor((KnownColor)(this.m_elementIndex + 50)));
				// Drawn 1 pixel smaller than the box so that neighbouring tiles stay visibly
				// apart.
				graphics.FillRectangle(pb.Brush, m_location.X, m_location.Y, m_size.Width - 1, m_size.Height - 1);
				pb.Dispose();
			// The rotation dot is drawn only for ungrouped tiles or tiles owned by Shapes[0], so
			// that Shapes is not empty here. It sits at the corner that matches the angle and uses
			// Size, the unrotated size.
			if (this.Owner == null || this.Owner == m_manager.Shapes[0])
			{
				switch (this.Angle)
				{

					case Angles.a0:
					{
						var p = new Pen(Color.Black);
						graphics.FillEllipse(p.Brush, this.BoundingBoxLocation.X, this.BoundingBoxLocation.Y, 4, 4);
						p.Dispose();
						break;
					}
					case Angles.a90:
					{
						var p = new Pen(Color.Black);
						graphics.FillEllipse(p.Brush, this.BoundingBoxLocation.X + this.Size.Width - 5, this.BoundingBoxLocation.Y, 4, 4);
						p.Dispose();
						break;
					}
					case Angles.a180:
					{
						var p = new Pen(Color.Black);
						graphics.FillEllipse(p.Brush, this.BoundingBoxLocation.X + this.Size.Width - 5, this.BoundingBoxLocation.Y + this.Size.Height - 5, 4, 4);
						p.Dispose();
						break;
					}
					case Angles.a270:
					{
						var p = new Pen(Color.Black);
						graphics.FillEllipse(p.Brush, this.BoundingBoxLocation.X, this.BoundingBoxLocation.Y + this.Size.Height - 5, 4, 4);
						p.Dispose();
						break;
					}
				}
			}


			// Magnet circles are shown only while selected and only when showMagnets is set.
			if (showMagnets && this.m_selected)
			{

				foreach (Magnet magnet in this.m_magnets)
				{
					graphics.DrawEllipse(new Pen(Color.White), magnet.Location.X - Magnet.RADIUS, magnet.Location.Y - Magnet.RADIUS, Magnet.RADIUS * 2, Magnet.RADIUS * 2);
				}
			}
		}

		/// <summary>
		/// Static function to get a vector between two different points
		/// </summary>
		/// <param name="point1">PointF structure</param>
		/// <param name="point2">PointF structure</param>
		/// <returns>PointF structure </returns>
		private static PointF GetVector(PointF point1, PointF point2)
		{
			return new PointF(point2.X - point1.X, point2.Y - point1.Y);
		}


		/// <summary>
		/// Method to check if there is any intersection between RectangleFs
		/// </summary>
		/// <param name="rect"></param>
		/// <returns></returns>
		public bool IntersectsWith(RectangleF rect)
		{
			// Touching edges or overlaps thinner than 1 unit do not count, so tiles that sit flush
			// can still snap and move.
			if (Equals(RectangleF.Intersect(Rect, rect), RectangleF.Empty)) return false;

			var t = RectangleF.Intersect(Rect, rect);
			if ((t.Width < 1) || (t.Height < 1)) return false;

			return true;
		}


		/// <summary>
		/// Method to create magnets
		/// </summary>
		public void CreateMagnets()
		{
			// 8 magnets across 4 corners gives len = 2. The top and bottom rows each get len + 1 =
			// 3 points (ids 0-2 and 3-5), and the left and right sides each get len - 1 = 1
			// midpoint (ids 6 and 7), for 8 in all.
			var len = PatternElement.MagnetsCount / PatternElement.CornerCount;
			m_magnets = new Magnets();
			for (int i = 0; i != len + 1; i++)
			{
				m_magnets.Add(new Magnet(this, m_location.X + i * (m_size.Width / len), m_location.Y, i));
				m_magnets.Add(new Magnet(this, m_location.X + i * (m_size.Width / len), m_location.Y + m_size.Height, i + len + 1));
			}
			for (int i = 0; i != len - 1; i++)
			{
				m_magnets.Add(new Magnet(this, m_location.X, m_location.Y + ((i + 1) * (m_size.Height / len)), i + 2 * (len + 1)));
				m_magnets.Add(new Magnet(this, m_location.X + m_size.Width, m_location.Y + ((i + 1) * (m_size.Height / len)), i + 2 * (len + 1) + len - 1));
			}
		}
		/// <summary>
		/// Method to destroy the element from a group
		/// </summary>
		public void Destroy()
		{
			// Only the link to the group is dropped; the group's own list is not touched here.
			this.Owner = null;
		}



		/// <summary>
		/// Contain method
		/// </summary>
		/// <param name="p">PointF struct</param>
		/// <returns>bool</returns>
		public bool Contain(PointF p)
		{
			RectangleF rect = new RectangleF(this.BoundingBoxLocation, m_size);
			if (rect.Contains(p))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Method to Detach a element
		/// </summary>
		public void Detach()
		{
			Owner = null;
			Pulled = false;
			SnapedToElement = -1;
			SnapedToMagnet = -1;
			SnapedWithMagnet = -1;
			// The element is handed back to the manager as a shape of its own, with its snap state
			// cleared.
			m_manager.Add((IPattern)this);
		}
		/// <summary>
		/// Method to ungroup an element
		/// </summary>
		public void Ungroup()
		{
			m_manager.Add((IPattern)this);
		}
		/// <summary>
		/// Event handler to detect if the mouse button has been unpressed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Shape_MouseUp(object sender, MouseEventArgs e)
		{
			m_dragged = false;
			this.Root.Pull();
		}
		/// <summary>
		/// Event handler to detecte if the mouse has leaved the main panel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Shape_MouseLeave(object sender, EventArgs e)
		{
			m_dragged = false;
		}

		/// <summary>
		/// Method to compare shape's sizes
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		private bool IsSame(PatternElement other)
		{
			// True when the sizes match, either as they are or with one rotated by 90 degrees.
			return (m_size.Width == other.m_size.Width && m_size.Height == other.m_size.Height) || (m_size.Width == other.m_size.Height && m_size.Height == other.m_size.Width);
		}
		/// <summary>
		/// Event handler to check if the shape is one of them which were selected and have to be inactive from drag them
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Shape_MouseDown(object sender, MouseEventArgs e)
		{
			m_dragged = true;

			// Without Ctrl, and on any button other than right, the earlier selection is cleared;
			// selection always goes to the root group.
			if (Control.ModifierKeys != Keys.Control && e.Button != MouseButtons.Right)
				m_manager.ClearSelection();

			this.Root.Selected = true;

			m_mouseDwn.X = e.X;
			m_mouseDwn.Y = e.Y;
		}

		/// <summary>
		/// The field names must match GetObjectData. Magnets are restored as saved, not rebuilt.
		/// </summary>
		protected PatternElement(SerializationInfo info, StreamingContext context)
		{
			m_angle = (Angles)info.GetValue("m_angle", typeof(Angles));
			m_bestPosition = (BestPosition)info.GetValue("m_bestPosition", typeof(BestPosition));
			m_color = (Color)info.GetValue("m_color", typeof(Color));
			m_dragged = info.GetBoolean("m_dragged");
			m_elementIndex = info.GetInt32("m_elementIndex");
			m_group = (PatternGroup)info.GetValue("m_group", typeof(PatternGroup));
			m_location = (PointF)info.GetValue("m_location", typeof(PointF));
			m_magnets = (Magnets)info.GetValue("m_magnets", typeof(Magnets));
			m_mouseDwn = (PointF)info.GetValue("m_mouseDwn", typeof(PointF));
			m_pulled = info.GetBoolean("m_pulled");
			m_pulledMagnetTo = info.GetInt32("m_pulledMagnetTo");
			m_selected = info.GetBoolean("m_selected");
			m_size = (SizeF)info.GetValue("m_size", typeof(SizeF));
			m_snapedToElement = info.GetInt32("m_snapedToElement");
			m_snapedToMagnet = info.GetInt32("m_snapedToMagnet");
			m_snapedWithMagnet = info.GetInt32("m_snapedWithMagnet");
			m_template = info.GetInt32("m_template");
		}
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_angle", m_angle);
			info.AddValue("m_bestPosition", m_bestPosition);
			info.AddValue("m_color", m_color);
			info.AddValue("m_dragged", m_dragged);
			info.AddValue("m_elementIndex", m_elementIndex);
			info.AddValue("m_group", m_group);
			info.AddValue("m_location", m_location);
			info.AddValue("m_magnets", m_magnets);
			info.AddValue("m_mouseDwn", m_mouseDwn);
			info.AddValue("m_pulled", m_pulled);
			info.AddValue("m_pulledMagnetTo", m_pulledMagnetTo);
			info.AddValue("m_selected", m_selected);
			info.AddValue("m_size", m_size);
			info.AddValue("m_snapedToElement", m_snapedToElement);
			info.AddValue("m_snapedToMagnet", m_snapedToMagnet);
			info.AddValue("m_snapedWithMagnet", m_snapedWithMagnet);
			info.AddValue("m_template", m_template);
		}
		#endregion
	}
}
