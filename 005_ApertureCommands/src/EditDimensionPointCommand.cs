/*
 * Moves the end point of one chain segment of a chain dimension and sets HasModifiedKnots. The
 * returned command of the same type carries the old point and the old flag, so executing it
 * reverses the edit.
 */
using System;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Document;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ApertureCommands
{
	internal class EditDimensionPointCommand : DocumentCommand
	{
		public EditDimensionPointCommand(ChainDimension dimension, int segment, Point2D point, bool ortho)
		{
			if(dimension == null)
				throw new ArgumentNullException("dimension");

			this.dimension = dimension;
			this.segment = segment;
			this.point = point;
			this.ortho = ortho;
			Description = CommandsStrings.EDIT_DIMENSION;
		}

		/// <summary>
		/// Without an explicit flag, the edit marks the knots as modified (true).
		/// </summary>
		public EditDimensionPointCommand(ChainDimension dimension, int segment, Point2D point) : this(dimension, segment, point, true)
		{}

		public override Command Execute(Document document)
		{

		   // A segment index at or past SegmentsCount changes nothing; for example, with 3
		   // segments, index 3 returns DoNothing.
		   if(dimension.SegmentsCount <= segment)
				  return Command.DoNothing;

			Point2D tmpPoint = dimension.GetChainElement(segment).EndPoint;
			bool tmpOrtho = dimension.HasModifiedKnots;
			dimension.GetChainElement(segment).EndPoint = this.point;


            dimension.HasModifiedKnots = ortho;
			ChangeManager.Invalidate(dimension,ChangeAspect.Dimension | ChangeAspect.Knot);
			return new EditDimensionPointCommand(dimension, segment, tmpPoint, tmpOrtho);
		}

		private ChainDimension dimension;
		private int segment;
		private Point2D point;
		private bool ortho;
	}
}
