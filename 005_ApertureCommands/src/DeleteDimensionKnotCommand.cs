/*
 * Removes one knot from a chain dimension and returns the command that undoes it, pairing with
 * InsertDimensionKnotCommand. Removing the start or end knot of an auto-created dimension does not
 * edit that dimension. Instead, it is hidden and an edited, non-auto-created copy is added in its
 * place, with both steps collected in one cumulative command.
 */
using System;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Document;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	internal class DeleteDimensionKnotCommand : DocumentCommand
	{
		#region Constructors

		/// <summary>
		/// ortho becomes the dimension's HasModifiedKnots value after a normal delete.
		/// </summary>
		public DeleteDimensionKnotCommand(DimensionKnot knot, bool ortho)
		{
			if(knot == null)
				throw new ArgumentNullException("knot");

			Description = CommandsStrings.DELETE_POINT;
			this.knot     = knot;
			this.ortho    = ortho;
		}

        #endregion Constructors
        public override Command Execute(Document document)
        {
            ChainDimension chainDim = (ChainDimension) knot.Dimension;
            if (chainDim.AutoCreated)
            {
                if (chainDim.StartKnot == knot || chainDim.EndKnot == knot)  //end knot delete
                {
                    CumulativeCommand command = new CumulativeCommand(this.Description);

                    // The copy's own start or end knot is deleted, since the passed knot belongs
                    // to the original; AutoCreated is then cleared on the copy.
                    ChainDimension newDimn = (ChainDimension)chainDim.Copy();
                    if (chainDim.StartKnot == knot)
                    {
                        newDimn.DeleteKnot(newDimn.StartKnot);
                    }
                    else
                    {
                        newDimn.DeleteKnot(newDimn.EndKnot);
                    }

                    newDimn.AutoCreated = false;

                    command.Add(new SetDimensionVisibilityCommand(chainDim, false).InvokeWithUndo(false));
                    command.Add(new CreateChainDimensionCommand(newDimn).InvokeWithUndo(true));
                    return command;
                }
            }
            
            // The old flag travels into the returned InsertDimensionKnotCommand, which re-adds a
            // knot at the same location and restores the flag.
            bool hasChangedKnots = chainDim.HasModifiedKnots;
            chainDim.DeleteKnot(knot);
            chainDim.HasModifiedKnots = this.ortho;
            ChangeManager.Invalidate(chainDim,
				ChangeAspect.Knot);

            return new InsertDimensionKnotCommand(chainDim, knot.Location, hasChangedKnots);
        }

		#region Variables

		private DimensionKnot knot;
		private bool ortho;

		#endregion Variables
	}
}
