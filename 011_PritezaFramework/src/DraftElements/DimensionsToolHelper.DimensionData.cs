/*
 * Holds a copy of a dimension's start and end points, shift, auto-created flag, control point and
 * user-edited-shift flag. GetData reads these from a Dimension and SetTo writes them onto one, so
 * a GetData and SetTo pair puts the captured state back.
 */
namespace Priteza.Framework.DraftElements
{
	using System;
	using Priteza.Datamodel.DraftElements.Dimensions;
	using Priteza.Geom2D;

	/// <summary>
	/// As a struct, each DimensionData is copied on assignment, so setting AutoCreated or
	/// ControlPoint on one copy leaves other copies unchanged.
	/// </summary>
	public struct DimensionData
	{
		private readonly Point2D startPoint;
		private readonly Point2D endPoint;
		/// <summary>
		/// Points and shift are fixed after construction; only the two flags and the control point
		/// can change.
		/// </summary>
		private readonly double shift;
		private bool autoCreated;
		private Point2D controlPoint;

		public DimensionData(Point2D startPoint, Point2D endPoint, double shift, bool autoCreated, Point2D controlPoint, bool editedShiftByUser)
		{
			this.startPoint = startPoint;
			this.endPoint = endPoint;
			this.shift = shift;
			this.autoCreated = autoCreated;
			this.controlPoint = controlPoint;
			this.EditedShiftByUser = editedShiftByUser;
		}

		public Point2D StartPoint => this.startPoint;

		public Point2D EndPoint => this.endPoint;

		public double Shift => this.shift;

		public bool AutoCreated
		{
			get => this.autoCreated;
			set => this.autoCreated = value;
		}

		public Point2D ControlPoint
		{
			get => this.controlPoint;
			set => this.controlPoint = value;
		}

		/// <summary>
		/// Determines whether <see cref="Shift"/> edited by user.
		/// </summary>
		/// <value>
		/// <c>true</c> if shift edited by user; otherwise, <c>false</c>.
		/// </value>
		public bool EditedShiftByUser { get; set; }

		public static DimensionData GetData(Dimension dimension)
		{
			if (dimension == null)
			{
				throw new ArgumentNullException("dimension");
			}

			return new DimensionData(dimension.StartPoint, dimension.EndPoint, dimension.Shift, dimension.AutoCreated, dimension.ControlPoint, dimension.EditedShiftByUser);
		}

		public void SetTo(Dimension dimension)
		{
			if (dimension == null)
			{
				throw new ArgumentNullException("dimension");
			}

			dimension.StartPoint = this.StartPoint;
			dimension.EndPoint = this.EndPoint;
			// The shift goes through ModifyShift together with the user-edited flag instead of a
			// plain assignment, so the flag is applied with the value.
			dimension.ModifyShift(this.Shift, EditedShiftByUser);
			dimension.AutoCreated = this.AutoCreated;
			dimension.ControlPoint = this.ControlPoint;
		}
	}
}
