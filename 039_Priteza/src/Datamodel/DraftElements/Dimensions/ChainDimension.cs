/*
 * Models a chain dimension: a run of consecutive segments measured along the line from the start
 * knot to the end knot. The inherited start and end knots bound the chain, and the ordered element
 * list holds the end knot of each segment. The constructor makes the last element share the
 * dimension's EndKnot object. AddKnot and DeleteKnot keep the order by projecting points onto the
 * start–end line, and Reverse reorders the list after the base swaps the endpoint locations. The
 * copy and serialization constructors rebuild or restore the same structure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Priteza.Datamodel.Output;
using Priteza.Geom2D;

namespace Priteza.Datamodel.DraftElements.Dimensions
{
    /// <summary>
	/// Цепочный размер
	/// </summary>
    [Serializable]
    public class ChainDimension : SimpleDimension
	{
        /// <summary>
        /// Index into Elements. It is not serialized, and SelectedElementIndex falls back to 0
        /// whenever it is out of range.
        /// </summary>
        private int m_selectedElementIndex;    // выбранный элемент 
        /// <summary>
        /// This class only stores this flag, copies it in Copy and serializes it; nothing here
        /// reads it.
        /// </summary>
        private bool m_hasModifiedKnots;

        // Элементы размера
        private List<ChainDimensionElement> m_elements = new List<ChainDimensionElement>();

		public ChainDimension(AssociatedMode associatedMode, Point2D p1, Point2D p2, double shift, int order)
			: base(associatedMode, p1, p2, shift)
		{
		    Order = order;
			// The base has already created StartKnot and EndKnot. The single initial element wraps
			// EndKnot itself, so the chain starts as one segment from start to end.
			Elements.Add(new ChainDimensionElement((SimpleKnot)EndKnot));
		}

        /// <summary>
        /// Defaults to a shift of 50 and order 0.
        /// </summary>
        public ChainDimension(AssociatedMode associatedMode, Point2D p1, Point2D p2)
            : this(associatedMode, p1, p2, 50, 0)
        {
        }

        /// <summary>
        /// Копирует цепốчный размер.
        /// </summary>
        protected ChainDimension( ChainDimension dimension ) : base ( dimension )
        {
            // The base copy constructor has already made fresh start and end knots. Inner elements
            // therefore get new knots at the source's locations, and the last element wraps this
            // copy's EndKnot. The source must have at least one element, since index nElementCount
            // - 1 is read.
            m_elements = new List< ChainDimensionElement >();
            var nElementCount = dimension.Elements.Count;
            for ( int i = 0; i < nElementCount - 1; ++i )
            {
	            Elements.Add(new ChainDimensionElement( this, dimension.Elements[i].EndPoint )
	            {
		            Text = dimension.Elements[i].Text,
		            SecondLineText = dimension.Elements[i].SecondLineText
	            });
            }
            Elements.Add( new ChainDimensionElement( (SimpleKnot)EndKnot ) { Text = dimension.Elements[ nElementCount - 1 ].Text, SecondLineText = dimension.Elements[ nElementCount - 1 ].SecondLineText } );
            Text = dimension.Text;
        }

        /// <summary>
        /// Элементарные размеры
        /// </summary>
        protected List<ChainDimensionElement> Elements
        {
            get
            {
                return m_elements;
            }
        }

		/// <summary>
		/// Out-of-range values, including ones left behind after elements are removed, read and
		/// write as 0. The result is therefore a valid index whenever the list is non-empty.
		/// </summary>
		public int SelectedElementIndex
		{
		    get
		    {
		        if ( m_selectedElementIndex < 0 || m_selectedElementIndex >= Elements.Count )
		            m_selectedElementIndex = 0;
                return m_selectedElementIndex;
		    }
		    set
		    {
                if ( value < 0 || value >= Elements.Count )
                {
                    m_selectedElementIndex = 0;
                    return;
                }
		        m_selectedElementIndex = value;
		    }
		}
        /// <summary>
        /// Возвращает количество элементов в размере
        /// </summary>
        public int SegmentsCount
        {
            get
            {
                return Elements.Count;
            }
        }

        /// <summary>
        /// Возвращает элемент по индексу
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public ChainDimensionElement GetChainElement(int i)
        {
            // An invalid index returns the first element instead of throwing; with an empty list
            // Elements[0] throws.
            if (i < 0 || i >= Elements.Count)
                return Elements[0];

            return Elements[i];
        }

        public int Order { get; private set; }

	    public bool HasModifiedKnots
	    {
	        get { return m_hasModifiedKnots; }
	        set { m_hasModifiedKnots = value; }
	    }

        /// <summary>
        /// Добавляет узел в произвольное место
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public DimensionKnot AddKnot(Point2D p)
        {
            // клонирование конечной точки
            if (p.Equals(EndKnot.Location, 5))
            {
                // A point matching the end location within tolerance 5 adds another element
                // wrapping the existing EndKnot. The last two elements then end at the same knot,
                // and the count grows by one.
                Elements.Add(new ChainDimensionElement((SimpleKnot)EndKnot));
                return EndKnot;
            }

            // Направление размера
            var rDirection = new Vector2D(StartPoint, EndPoint);

            // линия размера 
            var rLine = new StreightLine2D(StartPoint, EndPoint);
            // vRef keeps the control point's perpendicular offset from the dimension line so it
            // can be re-anchored at a new start. It stays NaN when no control point is set.
            var vRef = Vector2D.NaN;

            // Запоминаем расположения выноски
            if (!ControlPoint.IsNaN())
            {
                var ptRef = rLine.Project(ControlPoint);
                vRef = new Vector2D(ptRef, ControlPoint);
            }

            // проекция на линию размера
            var pLineed = rLine.Project(p);

            // направление в точку относительно линии размера
            var vDir = new Vector2D(StartPoint, pLineed);

            // A negative dot product means the projection lies before StartPoint. The old start
            // knot then becomes the first element's end, and the projected point becomes the new
            // start. Example: start (0,0), end (100,0), control (30,20) and p (-40,5) give new
            // start (-40,0), vRef (0,20) and control (-40,20).
            if (rDirection * vDir < 0)
            {
                // добавление элемента 
                var pKnot = new ChainDimensionElement((SimpleKnot)StartKnot);

                Elements.Insert(0,pKnot);

                StartKnot = new SimpleKnot(pLineed);

                if (!vRef.IsNaN())
                {
                    ControlPoint = StartPoint + vRef;
                }
                return StartKnot;
            }

            // Distance from StartPoint to the projection. Beyond the current length, the projected
            // point becomes the new EndKnot and a new last element wraps it, while the previous
            // last element keeps ending at the old end knot.
            var fDist = StartPoint.Distance(pLineed);
            if (fDist > StartPoint.Distance(EndPoint))
            {
                // добавление элемента 
                EndKnot = new SimpleKnot(pLineed);

                Elements.Add(new ChainDimensionElement((SimpleKnot)EndKnot));

                return EndKnot;
            }

            // Вставка в середину 
            for (var i = 0; i < Elements.Count; i++)
            {
                var pLineedPoint = rLine.Project(Elements[i].EndPoint);
                var fLength = pLineedPoint.Distance(StartPoint);
                if (fDist >= fLength)
                    continue;

                var pKnot = new ChainDimensionElement(this, p);

                Elements.Insert(i, pKnot);

                return pKnot.EndKnot;
            }


            // Вставка в конец
            var pElement = new ChainDimensionElement(this, p);

            Elements.Add(pElement);
	
			return pElement.EndKnot;
        }

        /// <summary>
        /// Удаляет точку привязки
        /// </summary>
        /// <param name="knot"></param>
        public void DeleteKnot(DimensionKnot knot)
        {
            if (knot == null)
                throw new ArgumentNullException("knot");

            // Удаление первого элемента 
            if (knot == StartKnot)
            {
                // Линия размера 
                var pLine = new StreightLine2D(StartPoint, EndPoint);

                // привязка к линии
                Elements[0].EndKnot.Location = pLine.Project(Elements[0].EndKnot.Location);
                if ( !ControlPoint.IsNaN() )
                {
                    var ptNew = pLine.Project( ControlPoint );
                    var vNew = new Vector2D(ptNew,ControlPoint);

                    // Moves the control point by the same vector that takes the old start to the
                    // first element's projected end, so the leader keeps its offset from the
                    // start.
                    ControlPoint = Elements[0].EndKnot.Location + new Vector2D(StartPoint,ControlPoint);
                }

                // The first element's knot becomes the start knot and its element is dropped, so
                // the next element's end becomes the first segment boundary.
                StartKnot = Elements[0].EndKnot;
                Elements.RemoveAt(0);
            } else 
                // Удаление последнего элемента 
                if (knot == EndKnot)
                {
                    // Линия размера 
                    var pLine = new StreightLine2D(StartPoint, EndPoint);

                    // Requires at least two elements. The second-to-last element's knot, projected
                    // onto the line, becomes the new EndKnot.
                    var pTmp = Elements[Elements.Count - 2].EndKnot;
                    pTmp.Location = pLine.Project(pTmp.Location);
                    EndKnot = pTmp;

                    Elements.RemoveAt(Elements.Count - 1);
        
                    // Reassigning the same knot keeps the new last element and the dimension
                    // sharing one EndKnot object, and re-attaches the knot to the element's
                    // dimension.
                    Elements[Elements.Count - 1].EndKnot = EndKnot;
                }
                else
                {
                    // Inner knots are searched among all elements but the last; a knot not found
                    // here leaves the dimension unchanged.
                    for ( int i = 0; i < Elements.Count - 1; i++ )
                    {
                        if ( Elements[i].EndKnot == knot )
                        {
                            Elements[i].EndKnot.SetDimension( null );
                            Elements.RemoveAt( i );
                            break;
                        }
                    }
                }
        }

        /// <summary>
        /// желательно вызывать при изменении точек размера, что бы привести список элеменотов в соответсвие
        /// </summary>
        public override void Reverse()
        {
            // The base swaps the start and end locations but keeps the knot objects. The element
            // holding EndKnot must therefore stay last, and the inner elements must be reversed so
            // they run from the new start.
            base.Reverse();

            if (Elements.Count == 0)
                return;

            Elements.Reverse();

            // Example: elements [k1, k2, E] reverse to [E, k2, k1], and moving E back to the end
            // gives [k2, k1, E].
            if (Elements[0].EndKnot == EndKnot)
            {
                var pTmp = Elements[0];
                Elements.RemoveAt(0);
                Elements.Add(pTmp);
            }
            // An element ending at StartKnot is moved to the front.
            if (Elements[SegmentsCount - 1].EndKnot == StartKnot)
            {
                var pTmp = Elements[SegmentsCount - 1];
                Elements.RemoveAt(SegmentsCount - 1);
                Elements.Insert(0, pTmp);
            }
        }

        /// <summary>
        /// Копирует размер
        /// </summary>
        public override DraftElement Copy()
        {
            // ControlPoint and HasModifiedKnots are set here because the copy constructor does not
            // carry them.
            return new ChainDimension(this) { ControlPoint = ControlPoint, HasModifiedKnots = HasModifiedKnots };
        }

        /// <summary>
        /// Сравнивает текущий размер с другим
        /// </summary>
        public bool EqualsByPoints(ChainDimension dim, double eps)
        {
            // Points are compared in element order, each within eps. Chains with the same points
            // in a different order, or with a different element count, are unequal.
            if (dim == null || SegmentsCount != dim.SegmentsCount)
                return false;

            if (!StartPoint.Equals(dim.StartPoint, eps)) return false;
            if (!EndPoint.Equals(dim.EndPoint, eps)) return false;

            for (int i = 0; i < SegmentsCount; i++)
            {
                if (!(GetChainElement(i).EndPoint.Equals(dim.GetChainElement(i).EndPoint, eps))) return false;
            }

            return true;
        }

		#region ISerializable Members

		/// <summary>
		/// The selected index is not restored, so after loading the selection reads as 0.
		/// </summary>
		protected ChainDimension(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
            // Elements keep their own serialized knots and texts.
            m_elements = (List<ChainDimensionElement>)info.GetValue("m_elements", typeof(List<ChainDimensionElement>));
		    m_hasModifiedKnots = info.GetBoolean("m_hasModifiedKnots");
			Order = info.GetInt32("Order");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
            info.AddValue("m_elements", m_elements);
            info.AddValue("m_hasModifiedKnots", m_hasModifiedKnots);
			info.AddValue("Order", Order);
			
		}

		#endregion
	}


	/// <summary>
	/// Элемент цепочного размера
	/// </summary>
    [Serializable]
    public class ChainDimensionElement : ISerializable
	{
		/// <summary>
		/// Owning chain dimension; the EndKnot setter attaches knots to it.
		/// </summary>
		private ChainDimension m_dimension;
		private DimensionKnot m_endKnot;

        private string m_text = string.Empty;
        private string m_secondLineText = string.Empty;

        public ChainDimensionElement(ChainDimension dimension, Point2D p)
		{
			m_dimension = dimension;

			// точка размера
			EndKnot = new SimpleKnot(p);
		}

		/// <summary>
		/// Wraps an existing knot without calling SetDimension and takes the owner from the knot's
		/// own Dimension. That Dimension must be a ChainDimension, or the cast throws.
		/// </summary>
		public ChainDimensionElement(SimpleKnot knot)
		{
			m_dimension = (ChainDimension)knot.Dimension;

			m_endKnot = knot;
		}


		/// <summary>
		/// Точка выноски
		/// </summary>
		public DimensionKnot EndKnot
		{
			get { return m_endKnot; }

			// Detaches the previous knot, then points the new knot back to this element's
			// dimension.
			set	
			{
				if (m_endKnot != null)
                    m_endKnot.SetDimension( null );

				m_endKnot = value;

				if (m_endKnot != null)
                    m_endKnot.SetDimension( m_dimension );
			}
		}

		/// <summary>
		/// Точка элемента
		/// </summary>
        public Point2D EndPoint
		{
			// Reads and moves the knot itself, so for an element sharing the dimension's EndKnot
			// this also moves the dimension's end point.
			get { return EndKnot.Location; }
			set { EndKnot.Location = value; }
		}

        /// <summary>
        /// Текст размера 
        /// </summary>
        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

	    public string SecondLineText
	    {
            get { return m_secondLineText; }
            set { m_secondLineText = value; }
	    }

	    
		#region ISerializable Members

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The dimension reference is written as well, so deserialization restores the
			// element's back-link.
			info.AddValue("m_dimension", m_dimension);
			info.AddValue("m_endKnot", m_endKnot);
			info.AddValue("m_text", m_text);
			info.AddValue("m_secondLineText", m_secondLineText);
		}

		protected ChainDimensionElement(SerializationInfo info, StreamingContext context)
		{
			m_dimension = (ChainDimension)info.GetValue("m_dimension", typeof(ChainDimension));
			m_endKnot = (DimensionKnot)info.GetValue("m_endKnot", typeof(DimensionKnot));
			
			m_text = info.GetString("m_text");

			// Older saved data may lack this entry; the default stays empty then.
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "m_secondLineText")
					m_secondLineText = (string)entry.Value;
			}
		}

		#endregion
	}
}
