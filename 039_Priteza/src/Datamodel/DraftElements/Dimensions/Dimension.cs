using System;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.DraftElements.Dimensions
{
	/// <summary>
	/// Базовый класс для всех типов размеров.
	/// </summary>
	[Serializable]
	public abstract class Dimension : DraftElement
	{
		#region Members
		/// <summary>
		/// The shift is stored as given, without going through EnableChangeShift or the Shift
		/// threshold.
		/// </summary>
		protected Dimension(AssociatedMode associatedMode, double shift)
			: base(associatedMode)
		{
			this.m_shift = shift;
		}

		protected Dimension(AssociatedMode associatedMode)
			: this(associatedMode, 0)
		{
		}

		/// <summary>
		///  Копирует размер из другого размера
		/// </summary>
		/// <param name="dimension"></param>
		protected Dimension(Dimension dimension) : base(dimension)
		{
		    m_shift = dimension.m_shift;
            // The font is cloned so that later edits don't reach the source. Knots and text are
            // copied by derived classes.
            FontData = dimension.FontData.Clone();
            m_lineWidth = dimension.LineWidth;
            ExtensionLineColor = dimension.ExtensionLineColor;
		    ExtensionLineStyle = dimension.ExtensionLineStyle;
		    ExtensionLineThickness = dimension.ExtensionLineThickness;
            m_category = dimension.Category;
            m_editedShiftByUser = dimension.EditedShiftByUser;   
		}

		// Первая точка размера
		private DimensionKnot m_startKnot;
		// Вторая точка размера
		private DimensionKnot m_endKnot;

		// величина смещения размера относительно записанной геометрии 
		private double m_shift;
	    private bool m_editedShiftByUser;

	    // Нужно ли пересчитывать сдвиг 
        private bool m_needShiftRecalculation; 

		// Величина отступа
		private float m_lineWidth = 0.1f;

        // Параметры текста
		private FontData m_fontData = DefaultFontData; // ширрифт

        // Точка формирующая контрольную ломаную линию
        private Point2D m_controlPoint = Point2D.NaN;

	    private float m_extensionLineThickness = 0.1f;
        private Color m_extensionLineColor = Color.Black;

        // тип линий
        public OutputLineStyle ExtensionLineStyle { get; set; } = OutputLineStyle.Dot;

		/// <summary>
		/// Первая точка размера
		/// </summary>
		public DimensionKnot StartKnot
		{
			get { return m_startKnot; }

			set
			{
				if (m_startKnot != null)
					m_startKnot.SetDimension(null);

				m_startKnot = value;

				// The ownership check stops a knot that already points here from being reassigned.
				// The old knot is always released first.
				if (m_startKnot != null && m_startKnot.Dimension!=this)
					m_startKnot.SetDimension(this);
			}
		}

		/// <summary>
		/// Вторая точка размера
		/// </summary>
		public DimensionKnot EndKnot
		{
			get { return m_endKnot; }
			set 
			{
				if (m_endKnot != null)
					m_endKnot.SetDimension(null);

				m_endKnot = value;

				if (m_endKnot != null && m_endKnot.Dimension != this)
					m_endKnot.SetDimension(this);
			}
		}

		/// <summary>
		/// Первая точка размера
		/// </summary>
		public Point2D StartPoint
		{
			// Throws if StartKnot is null, so knots must be set before the points are used.
			get { return StartKnot.Location; }
			set { StartKnot.Location = value; }
		}

		/// <summary>
		/// Вторая точка размера
		/// </summary>
		public Point2D EndPoint
		{
			get { return EndKnot.Location; }
			set	{ EndKnot.Location = value; }
        }

        /// <summary>
        /// Первая точка размера трехмерная
        /// </summary>
        public Point3D StartPoint3D
        {
            get { return StartKnot.Location3D; }
            set { StartKnot.Location3D = value; }
        }

        /// <summary>
        /// Вторая точка размера трехмерная
        /// </summary>
        public Point3D EndPoint3D
        {
            get { return EndKnot.Location3D; }
            set { EndKnot.Location3D = value; }
        }
        /// <summary>
		/// Величина отступа линий
		/// </summary>
		public float LineWidth
		{
			get { return m_lineWidth; }
			set { m_lineWidth = value; }
		}

		/// <summary>
		/// Разрешает изменять параметр LineWidth
		/// </summary>
		public virtual bool EnableChangeLineWidth
		{
			get { return true; }
		}

		/// <summary>
		/// Разрешает модификацию текста размера
		/// </summary>
		public virtual bool EnableModifyText
		{
			get { return true; }
		}

		/// <summary>
		/// Рассчитанное расстояние. ВСЕ РАЗМЕРНЫЕ ХАРАКТЕРИСТИКИ ВЫСЧИТАТЬ В ЭТОМ ПОЛЕ!!!
		/// </summary>
		private double CalculatedDistance
		{
			get { return StartPoint.Distance(EndPoint); }
		}

		/// <summary>
		/// Вычисленное значение размера
		/// </summary>
		public virtual double CalculatedValue 
		{
			get { return CalculatedDistance; }
		}

		/// <summary>
		/// Величина смещения.
		/// </summary>
		public double Shift
		{
			get { return m_shift; }
			set
			{
				// Changes smaller than 0.001 are ignored. The setter does nothing silently when
				// EnableChangeShift is false.
				if (Math.Abs(value - m_shift) < 0.001)
					return;

				if (EnableChangeShift)
					m_shift = value;
			}
		}

        public bool EditedShiftByUser
        {
            get { return m_editedShiftByUser; }
        }

	    /// <summary>
	    /// The user flag is set even when the shift itself was not changed.
	    /// </summary>
	    public void ModifyShift(double shift, bool editedByUser)
	    {
	        Shift = shift;
            m_editedShiftByUser = editedByUser;
	    }

		/// <summary>
		/// Разрешает изменять величину смещения.
		/// </summary>
		public virtual bool EnableChangeShift
		{
			get { return true; }
		}

		/// <summary>
		/// Класс характеристик текста
		/// </summary>
		public FontData FontData
		{
			get { return m_fontData; }
			set { m_fontData = value; }
		}

	    public static FontData DefaultFontData
		{
			get		
			{
				// Returns a new instance each time, so dimensions never share the default font.
				return new FontData() { Color = Color.Black };
			}
		}

        /// <summary>
        /// Точка формирующая контрольную ломаную линию
        /// </summary>
        public Point2D ControlPoint
        {
            get
            {
                return m_controlPoint;
            }
            set
            {
                m_controlPoint = value;
            }
        }


        /// <summary>
        /// Требует пересчета сдвига размера после считывания. Автоматически устанавливается в true в случае считывания старого документа(До внедрения свойства ControlPoint).
        /// </summary>
        public bool NeedShiftRecalculation
        {
            get
            {
                return m_needShiftRecalculation;
            }
            set
            {
                m_needShiftRecalculation = value;
            }
        }
        /// <summary>
        /// Указывает разрешение на задание контрольной точки ломаной линии
        /// </summary>
        public virtual bool EnabledControlPoint
        {
            get { return true; }
        }
        // Толщина линии выноски
        public float ExtensionLineThickness
        {
            get { return m_extensionLineThickness; }
            set
            {
                m_extensionLineThickness = value;
            }
        }

        // Цвет линии выноски фигуры
        public Color ExtensionLineColor
        {
            get { return m_extensionLineColor; }
            set
            {
                m_extensionLineColor = value;
            }
        }

        // категория размера 
        public DimensionCategories m_category = DimensionCategories.Undefined;

        public Dimensions.DimensionCategories Category
        {
            get {return m_category;}
            set { m_category = value; }
        }
		#endregion

        public static double MaxShift = 1000;

        /// <summary>
        /// True when the point p2 reached from p1 lies nearer to the centre than p1, so the step from
        /// p1 to p2 points back towards the centre.
        /// </summary>
        public static bool IsReverse(Point2D center, Point2D p1, Point2D p2)
        {
            return center.Distance(p2) < center.Distance(p1);
        }

        #region ISerializable Members
        protected Dimension(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_endKnot = (DimensionKnot)info.GetValue("m_endKnot", typeof(DimensionKnot));
			m_startKnot = (DimensionKnot)info.GetValue("m_startKnot", typeof(DimensionKnot));
			m_shift = info.GetDouble("m_shift");
			var srl = new SerializationInfoEx(info);

            m_fontData = srl.GetValue<FontData>("m_fontData", DefaultFontData);
            // A stored green font color is replaced with the default black on load.
            if(m_fontData.Color == Color.Green)
            {
                m_fontData.Color = DefaultFontData.Color;
            }

			// When there is no stored control point, the shift is marked for recalculation.
			m_needShiftRecalculation = srl.GetValue<bool>("m_needShiftRecalculation", false) || !srl.ContainsEntry("m_controlPoint");

            // Опорная точка ломаной линии. Сам участок ломаной линии получается матерматическим путем и обозначает самую далекую позицию от области выноски - где-то за габаритами здания. 
            m_controlPoint = srl.GetValue<Point2D>("m_controlPoint", Point2D.NaN);

			m_lineWidth = srl.GetValue<float>("m_lineWidth", 0.1f);

            // Older data with no extension line color takes on the font color.
            m_extensionLineColor = srl.GetValue<Color>("m_extensionLineColor", m_fontData.Color);
            m_extensionLineThickness = srl.GetValue<float>("m_extensionLineThickness", 0.1f);
            ExtensionLineStyle = srl.GetValue<OutputLineStyle>("ExtensionLineStyle", OutputLineStyle.Dot);
            m_category = srl.GetValue<DimensionCategories>("m_category", DimensionCategories.none);
		    // When the flag is missing, the shift counts as user-edited unless the dimension was
		    // auto-created with a non-negative multiple of 50. For example, a shift of 100 on an
		    // auto-created dimension is not user-edited, and 75 is.
		    m_editedShiftByUser = srl.GetValue<bool>("m_editedShiftByUser", double.IsNaN(m_shift) || !AutoCreated || m_shift < 0 || (m_shift % 50 != 0));
		}
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_startKnot", m_startKnot);
			info.AddValue("m_endKnot", m_endKnot);
			info.AddValue("m_shift", m_shift);
			info.AddValue("m_fontData", m_fontData);

			info.AddValue("m_controlPoint", m_controlPoint);
            info.AddValue("m_needShiftRecalculation", m_needShiftRecalculation);

			info.AddValue("m_lineWidth", m_lineWidth);

            info.AddValue("m_extensionLineColor", m_extensionLineColor);
            info.AddValue("m_extensionLineThickness", m_extensionLineThickness);
            info.AddValue("ExtensionLineStyle", ExtensionLineStyle);

            info.AddValue("m_category", m_category);

            info.AddValue("m_editedShiftByUser", m_editedShiftByUser);
		}

		#endregion
	}
}
