/*
 * Adds one new dimension between two points for a given associated mode;
 * DimensionConstructor.Construct builds the dimension and it is stored as the element to add.
 */
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.DraftElements;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class CreateDimensionCommand : AddDraftElementCommand
    {
        public CreateDimensionCommand(AssociatedMode associatedMode, Point2D startPoint, Point2D endPoint)
        {
            base.Description = DralaVan.CommandsStrings.CREATE_DIMENSION;
            // A null mode throws before anything is constructed; the description is already set at
            // that point.
            if (associatedMode == null)
            {
                throw new System.ArgumentNullException("associatedMode");
            }
            DraftElement = DimensionConstructor.Construct(associatedMode, startPoint, endPoint);
        }
    }
}
