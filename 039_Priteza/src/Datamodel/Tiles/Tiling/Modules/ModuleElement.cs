/*
 * Models one tile placed in a module: its tile, its sizes before and after cutting, its joint
 * width, its rotation and the magnets that tie it to other elements. Sizes are derived lazily.
 * FullSize adds the joint to CutSize, TransformedSize is the bounding box of FullSize rotated by
 * Angle, and GetShape places that box against the parent's magnet point, resolving parents up to a
 * root. Setters and the Set methods clear these caches. ModuleElementCollection raises events for
 * most of its additions and removals.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Collections.Generic;

using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles.Tiling.Modules
{
	[Serializable]
	public class ModuleElement : DeepCloneable, ISerializable
	{
        #region Constructors/Destructors

		/// <summary>
		/// Protected constructor only for ModuleElement childs
		/// to have access from them
		/// </summary>
		protected ModuleElement(Tile tile, SizeF tileSize, double jointSize, int angle)
		{
			// Only an exact zero width or height is rejected. The tile must not be null, since its
			// TileID is read. CutSize and InitDBSize both start from tileSize, and the size caches
			// stay empty until first read.
			if (tileSize.Width == 0 || tileSize.Height == 0)
                throw new ArgumentOutOfRangeException("tileSize", "Element size can't be empty");

			TileID = tile.TileID;
			m_tile = tile;
			InitDBSize = tileSize ;
			InitDBJointSize = jointSize;
            CutSize = tileSize;
			m_jointSize = jointSize;
			m_angle = angle;

			ParentMagnets = new MagnetCollection();
			ChildMagnets = new MagnetCollection();
		}

        #endregion

        /// <summary>
        /// Represents Orientation of TileModul
        /// </summary>
        public TilesOrientation Orientation { get; set; }

        /// <summary>
        /// Parent module element, if module element is root so this value
        /// is null
        /// </summary>
        public ModuleElement ParentElement
        {
            get
            {
                // An element is a root when it has no parent magnets; otherwise its parent is the
                // element referenced by its first parent magnet.
                if (!IsRoot)
                    return ParentMagnets[0].Element;
                else
                    return null;
            }
        }

		private Tile m_tile;
		public Tile Tile
		{
			get{ return m_tile; }
			// Setting Tile also copies its TileID, whereas SetTile changes only the tile.
			set
			{
				m_tile = value;
				TileID = value.TileID;	
			}
		}

		private SizeF m_fullSize = SizeF.Empty;
		private SizeF m_transformedSize = SizeF.Empty;
		private SizeF m_cutSize;

		/// <summary>
		/// Tile id to get from data base image on that tile and 
		/// to draw image
		/// </summary>
		public uint TileID { get; private set; }
		
		/// <summary>
		/// Whether tile is cut or not
		/// </summary>
		public bool IsTileCut
		{
			get
			{
				// An element counts as cut when CutSize covers less area than the tile's Width
				// times Height; with no tile it is never cut.
				if (this.Tile != null)
					return (CutSize.Width * CutSize.Height) < (this.Tile.Width * this.Tile.Height);
				return false;
			}
		}

		/// <summary>
		/// Size of bounding box of element.
		/// TileSize + JointSize
		/// </summary>
		public SizeF FullSize
		{
			get
			{
				// The cache counts as empty while both dimensions are zero, so it is rebuilt on
				// the next read after InvalidateSizes; for example CutSize 30 x 20 with JointSize
				// 2 gives 32 x 22.
				if (m_fullSize.IsEmpty) 
				{
					m_fullSize = CutSize;
					
					m_fullSize.Width += (float)JointSize;
					m_fullSize.Height += (float)JointSize;
				}

				return m_fullSize;
			}
		}
		
		/// <summary>
		/// Bounding box of element after applying rotation to
		/// element's rectangle
		/// </summary>
		public SizeF TransformedSize
		{
			get
			{
				if (m_transformedSize.IsEmpty) 
				{
					// Rotates a FullSize rectangle about its own centre by Angle degrees,
					// converted to radians, and keeps the width and height of the bounds; at 90
					// degrees a 32 x 22 box becomes about 22 x 32, and at 45 degrees a square
					// grows by a factor of about 1.41.
					Area transform = new Area(new Rectangle2D(FullSize.Width, FullSize.Height));
					AffineTransform af = AffineTransform.GetRotateInstance( Angle * 
						                         Math.PI / 180, FullSize.Width / 2, FullSize.Height / 2 );
					
					transform.Transform(af);

					Rectangle2D transfRect = (Rectangle2D)transform.GetBounds();

					m_transformedSize = new SizeF((float)transfRect.Width, (float)transfRect.Height);
				}

				return m_transformedSize;
			}
		}

		/// <summary>
		/// Initial width of tile in DataBase
		/// </summary>
		public SizeF InitDBSize { get; private set; }

		/// <summary>
		/// Setting CutSize alone does not clear the cached FullSize, TransformedSize or shape;
		/// SetSize and SetInitSize clear them after changing it.
		/// </summary>
		public SizeF CutSize
		{
			get { return m_cutSize; }
			set { m_cutSize = value; }
		}

		private double m_jointSize;
		public double JointSize
		{
			get{ return m_jointSize; }
			set 
			{ 
				// The joint width feeds FullSize and therefore TransformedSize and the shape, so
				// all three caches are cleared.
				m_jointSize = value; 				
				InvalidateSizes();
				InvalidateShape();
			}
		}

        public double InitDBJointSize { get; private set; }
		
        private int m_angle;
		/// <summary>
		/// Rotation angle of element
		/// </summary>
		public int Angle
		{
			get{ return m_angle; }
			set
			{
				m_angle = value;

                // Only values of 360 and above are wrapped, and they become 0 rather than the
                // remainder, so 450 is stored as 0; negative angles are kept as given.
                if (m_angle >= 360) m_angle = 0;

				// Rotation changes only the transformed size; FullSize does not depend on the
				// angle and stays cached.
				this.m_transformedSize = SizeF.Empty;

				InvalidateShape();
			}
		}

		/// <summary>
		/// Whether this module element is a root (has no parent magnets)
		/// </summary>
		public bool IsRoot { get { return (ParentMagnets.Count == 0); } }

		/// <summary>
		/// Magnets, attached to another elements
		/// </summary>
		public MagnetCollection ParentMagnets { get; private set; }

		/// <summary>
		/// Magnets, attached to this element
		/// </summary>
		public MagnetCollection ChildMagnets { get; private set; }

		public virtual bool IsMonotonousImage()
		{
			return false;
		}

		/// <summary>
		/// Rectangle of element
		/// </summary>
        private Rectangle2D m_cachedShape;
		public virtual Shape GetShape()
		{
			// Builds the rectangle once and keeps it until InvalidateShape is called. A root sits
			// at the origin. A child aligns the point at its first parent magnet's ratios with the
			// parent's magnet point: with that point at (100, 25), a 40 x 40 box and ratios (0,
			// 0.5), the box starts at (100, 5).
			if (m_cachedShape == null)
			{
				float width = TransformedSize.Width;
				float height = TransformedSize.Height;

				if (!IsRoot)
				{
					Magnet thisModuleMagnet = ParentMagnets[0];

					// GetAbsolutePoint asks the parent element, which may in turn ask its own
					// parent, so the position is resolved recursively up to the root; this
					// element's cache is cleared only through its own InvalidateShape.
					Point2D parentPoint = thisModuleMagnet.GetAbsolutePoint();

					double xOffset = (parentPoint.X - width * thisModuleMagnet.RatioX);
					double yOffset = (parentPoint.Y - height * thisModuleMagnet.RatioY);

					m_cachedShape = new Rectangle2D(xOffset, yOffset, width, height);
				}
				else
                    m_cachedShape = new Rectangle2D( width, height );
			}
			return m_cachedShape;
		}

		/// <summary>
		/// Returns null in this class, so callers must allow for null unless a derived type
		/// overrides it.
		/// </summary>
		public virtual Shape GetShapeWithoutJoints()
		{
			return null;
		}
		
		public virtual Shape GetOutline()
		{
			return null;
		}
		/// <summary>
		/// Takes the centre of the bounds of GetShape, so it follows the same placement and
		/// caching.
		/// </summary>
		public virtual Point2D GetCenterPoint()
		{
			return GetShape().GetBounds().Center;
		}

		/// <summary>
		/// Determines and returns absolute point of child magnet with specified id
		/// </summary>
		/// <param name="identifier">Magnet Identifier</param>
		/// <returns>Absolute point of child magnet</returns>
		internal Point2D GetChildMagnetPoint(int identifier)
		{
			// An identifier missing from ChildMagnets yields Point2D.NaN instead of an exception.
			Magnet resultMagnet = GetMagnet(identifier, ChildMagnets);
			if (resultMagnet == null)
				return Point2D.NaN;
			
			// For a root the magnet point is its ratios times its transformed size, measured from
			// the origin; for example, ratios (1, 0.5) on a 100 x 50 box give (100, 25).
			if(IsRoot)
				return new Point2D(TransformedSize.Width  * resultMagnet.RatioX,
									TransformedSize.Height * resultMagnet.RatioY );
			

			// For a non-root the offset is worked out again from the parent magnet, as in
			// GetShape, rather than read from the cached shape, and the child magnet's ratios are
			// then applied on top of it.
			Magnet parentMagnet = ParentMagnets[0];
			Point2D parentPoint = parentMagnet.GetAbsolutePoint();

			double xOffset = (parentPoint.X - TransformedSize.Width * parentMagnet.RatioX);
			double yOffset = (parentPoint.Y - TransformedSize.Height * parentMagnet.RatioY);

			return new Point2D(xOffset + TransformedSize.Width * resultMagnet.RatioX,
									yOffset + TransformedSize.Height * resultMagnet.RatioY );
		}


		/// <summary>
		/// Linear search that returns the first magnet with the identifier, or null.
		/// </summary>
		private static Magnet GetMagnet(int identifier, MagnetCollection magnets)
		{
			foreach(Magnet m in magnets)
			{
				if (m.Identifier == identifier)
					return m;
			}
			return null;
		}

		public void CopyTo(ModuleElement element)
		{
			// A null target is ignored. Values are written straight to the target's fields, so its
			// setters do not clear anything. FullSize and TransformedSize are read through their
			// getters, which compute them first if they were empty.
			if (element == null)
				return;

			element.m_angle = this.Angle;
			element.m_cutSize = this.CutSize;
			element.m_fullSize = this.FullSize;
			element.m_jointSize = this.JointSize;
			element.m_tile = this.Tile;
			element.m_transformedSize = this.TransformedSize;
			element.InitDBJointSize = this.InitDBJointSize;
			element.InitDBSize = this.InitDBSize;
			element.Orientation = this.Orientation;
			element.TileID = this.TileID;

			// The target's magnets are replaced, each by its own DeepClone made in a separate call
			// rather than through one shared map.
			element.ChildMagnets.Clear();
			foreach (Magnet childMagnet in this.ChildMagnets)
			{
				element.ChildMagnets.Add((Magnet)childMagnet.DeepClone());
			}

			element.ParentMagnets.Clear();
			foreach (Magnet parentMagnet in this.ParentMagnets)
			{
				element.ParentMagnets.Add((Magnet)parentMagnet.DeepClone());
			}
		}

		#region Methods that can be useful but declared abstract in Visualizer

		public SizeF GetRealSize()
		{
			return this.InitDBSize;
		}

		/// <summary>
		/// Sets both the database size and the cut size, then clears every size and shape cache.
		/// </summary>
		public void SetInitSize(SizeF size)
		{
            InitDBSize = size;
            CutSize = size;
            InvalidateSizes();
            this.m_transformedSize = SizeF.Empty;
			InvalidateShape();
		}

		/// <summary>
		/// Unlike the JointSize setter, this clears only the size caches and leaves the cached
		/// shape as it was.
		/// </summary>
		public void SetJointSize(double jointSize)
		{
			m_jointSize = jointSize;
			InvalidateSizes();
		}

        public void SetTileID(uint tileID)
		{
			this.TileID = tileID;
		}
		
		/// <summary>
		/// Unlike the Tile setter, this leaves TileID unchanged.
		/// </summary>
		public void SetTile(Tile tile)
		{
			m_tile = tile;
		}
		#endregion

		public virtual void InvalidateShape()
		{
			m_cachedShape = null;
		}

		/// <summary>
		/// Both sizes are reset to empty, which their getters treat as not yet computed.
		/// </summary>
		public void InvalidateSizes()
		{
			m_fullSize = SizeF.Empty;
			m_transformedSize = SizeF.Empty;
		}

		/// <summary>
		/// Replaces the cut size and the joint width together and clears all caches; InitDBSize is
		/// left untouched.
		/// </summary>
		public void SetSize( SizeF rectifiedSize, double jointSize )
		{
			SizeF size = rectifiedSize;

			this.CutSize = size;
			this.m_jointSize = jointSize;
			
			InvalidateShape();
			InvalidateSizes();
		}

		#region ISerializable Members

		protected ModuleElement(SerializationInfo info, StreamingContext context)
		{
            // Data written without an orientation makes GetValue throw SerializationException, and
            // the element falls back to TilesOrientation.Default; every other key is required.
            try
            {
                Orientation = (TilesOrientation)info.GetValue("m_orientation", typeof(TilesOrientation)); ;
            }
            catch (SerializationException)
            {
                Orientation = TilesOrientation.Default;
            }
            m_fullSize = (SizeF)info.GetValue("m_fullSize", typeof(SizeF));
			// The joint width is stored under m_jointDBSize rather than its field name; these keys
			// must stay in step with GetObjectData.
			m_jointSize = info.GetDouble("m_jointDBSize");

			InitDBSize = (SizeF)info.GetValue("m_initSize", typeof(SizeF));
			m_transformedSize = (SizeF)info.GetValue("m_transformedSize", typeof(SizeF));
			m_cutSize = (SizeF)info.GetValue("m_cutTileSize", typeof(SizeF));

			InitDBJointSize = info.GetDouble("m_initDBJointSize");

			m_angle = info.GetInt32("m_angle");
			m_tile = (Tile)info.GetValue("m_tile", typeof(Tile));
			TileID = info.GetUInt32("m_tileID");
            
			ChildMagnets = (MagnetCollection)info.GetValue("m_childMagnets", typeof(MagnetCollection));
			ParentMagnets = (MagnetCollection)info.GetValue("m_parentMagnets", typeof(MagnetCollection));
		}

        /// <summary>
        /// The cached shape is not written, so it is rebuilt on first use after deserialization.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_orientation", Orientation);
			info.AddValue("m_fullSize", m_fullSize);
			info.AddValue("m_jointDBSize", m_jointSize);

			info.AddValue("m_initSize", InitDBSize);
			info.AddValue("m_transformedSize", m_transformedSize);
			info.AddValue("m_cutTileSize", m_cutSize);

			info.AddValue("m_initDBJointSize", InitDBJointSize);

			info.AddValue("m_angle", m_angle);
			info.AddValue("m_tile", m_tile);
			info.AddValue("m_tileID", TileID);
            
			info.AddValue("m_childMagnets", ChildMagnets);
			info.AddValue("m_parentMagnets", ParentMagnets);
		}

		#endregion
	
        #region DeepClone Stuff

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new ModuleElement(this, mapDict);
        }

        protected ModuleElement(ModuleElement s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
            // Copies the cached shape, the plain values and a clone of the tile, then rebuilds
            // both magnet lists by deep-cloning each magnet with the same mapDict this constructor
            // received.
            m_cachedShape = CopyIfNotNull(s.m_cachedShape, mapDict);
            m_angle = s.m_angle;
            m_cutSize = s.m_cutSize;
            m_fullSize = s.m_fullSize;
            m_jointSize = s.m_jointSize;
            m_tile = s.m_tile.Clone();
            m_transformedSize = s.m_transformedSize;
            Orientation = s.Orientation;
            InitDBSize = s.InitDBSize;
            InitDBJointSize = s.InitDBJointSize;
            TileID = s.TileID;

            ChildMagnets = new MagnetCollection();
            foreach (var magnet in s.ChildMagnets)
                ChildMagnets.Add((Magnet)magnet.DeepClone(mapDict));

            ParentMagnets = new MagnetCollection();
            foreach (var magnet in s.ParentMagnets)
                ParentMagnets.Add((Magnet)magnet.DeepClone(mapDict));
        }

        #endregion

        /// <summary>
        /// Two elements match when tile id, angle, database size, database joint and cut size all
        /// agree; the current joint width, the orientation, the tile object and the magnets are not
        /// compared.
        /// </summary>
        internal bool EqualModuleElement(ModuleElement moduleElement)
		{
			if (this.TileID != moduleElement.TileID)
				return false;
			if (this.Angle != moduleElement.Angle)
				return false;
			if (this.InitDBSize != moduleElement.InitDBSize)
				return false;
			if (this.InitDBJointSize != moduleElement.InitDBJointSize)
				return false;
			if (this.CutSize != moduleElement.CutSize)
					return false;

			return true;
		}
	}

    /// <summary>
    /// ModuleElement collection
    /// </summary>
   [Serializable]
    public sealed class ModuleElementCollection : global::Priteza.Datamodel.Common.CollectionBaseEx<ModuleElement>
    {
        public ModuleElementCollection() { }

        /// <summary>
        /// Returns true as soon as any element is neither a RectangularElement nor a ShapedElement;
        /// an empty collection gives false.
        /// </summary>
        public bool IsOldVersionElements()
        {
            foreach (var e in this)
            {
                if (!(e is RectangularElement || e is ShapedElement))
                    return true;
            }
            return false;
        }

        public event EventHandler AddElement;
        public event EventHandler RemoveElement;

        private void OnAddElement(ModuleElement element)
        {
            // Raises the event with the element as sender and EventArgs.Empty; nothing happens
            // when there are no subscribers.
            if (AddElement != null)
                AddElement(element, EventArgs.Empty);
        }

        private void OnRemoveElement(ModuleElement element)
        {
            if (RemoveElement != null)
                RemoveElement(element, EventArgs.Empty);
        }

        /// <summary>
        /// Adds through the base class without raising AddElement.
        /// </summary>
        public void AddRangeSilent(ShapedElement[] elements)
        {
            base.AddRange(elements);
        }
        
        new public int Add(ModuleElement value)
        {
            base.Add(value);
            // The index is read before the event is raised, so handlers that change the list do
            // not affect the returned value.
            int index = IndexOf(value);
            OnAddElement(value);
            return index;
        }

        public int AddRectangularElement(Tile tile, SizeF size, double jointSize, int angle)
        {
            ModuleElement element = new RectangularElement(tile, size, jointSize, angle);
            // Added through the base list, so AddElement is raised once, below.
            base.Add(element);
            int index = IndexOf(element);
            OnAddElement(element);
            return index;
        }

        public int AddShapedElement(Tile tile, SizeF size, double jointSize, int angle, Point2D position)
        {
            ModuleElement element = new ShapedElement( tile, size, jointSize, angle, position );
            base.Add(element);
            int index = IndexOf(element);
            OnAddElement(element);
            return index;
        }
        
        public new void AddRange( ModuleElementCollection elements )
        {
            // All elements are added first, and then AddElement is raised once per element, in
            // order.
            base.AddRange(elements);
            foreach (var e in elements)
                OnAddElement(e);
        }
        
        public new void AddRange( ModuleElement[] elements )
        {
            base.AddRange(elements);
            foreach (var e in elements)
                OnAddElement(e);
        }

        new public void Insert(int index, ModuleElement element)
        {
            // Inserts are reported through AddElement as well, so subscribers see them as
            // additions.
            base.Insert(index, element);
            OnAddElement(element);
        }

        new public void Remove(ModuleElement element)
        {
            // RemoveElement is raised after the base removal has been attempted.
            base.Remove(element);
            OnRemoveElement(element);
        }

        public ModuleElementCollection Clone()
        {
            // Shallow copy: the new collection holds the same element instances. It is filled
            // through AddRange, which fires AddElement on the new collection before anyone can
            // subscribe to it.
            ModuleElementCollection clnElms = new ModuleElementCollection();
            clnElms.AddRange(this);
            return clnElms;
        }

        private ModuleElementCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
