/*
 * Adds a knot at a point of a chain dimension and sets HasModifiedKnots. The returned
 * DeleteDimensionKnotCommand removes that exact new knot and restores the earlier flag, so the two
 * commands undo each other.
 */
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Document;
using Priteza.Framework.Command;
using System;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.DraftElements;
using Priteza.Geom2D;

namespace ApertureCommands
{
	internal class InsertDimensionKnotCommand : DocumentCommand
	{
		#region Constructors

		public InsertDimensionKnotCommand(ChainDimension dimension, Point2D point, bool ortho)
		{
			Description = CommandsStrings.INSERT_POINT;

			if(dimension == null)
				throw new ArgumentNullException("dimension");

			this.dim   = dimension;
			this.point = point;
			// ortho is the value HasModifiedKnots takes after the insert.
			this.ortho = ortho;
		}

		#endregion Constructors
        
        public override Command Execute(Document document)
        {
            bool tmpChangedKnots = dim.HasModifiedKnots;
            // The knot returned by AddKnot is kept because the reverse delete needs the object
            // itself, not its location.
            DimensionKnot tmpKnot = dim.AddKnot(point);
            dim.HasModifiedKnots = this.ortho;
            
            ChangeManager.Invalidate(dim,ChangeAspect.Knot);

            return new DeleteDimensionKnotCommand(tmpKnot, tmpChangedKnots);
        }

        #region Variables

        private Point2D          point;
		private ChainDimension   dim;
		private bool             ortho;

		#endregion Variables
	}
}
