/*
 * Creates a new label for an associated mode and rectangle and adds it through the
 * add-draft-element base. When the current draft element is a visible label in the same mode, the
 * new label takes over its font, hatch, hatch properties and frame color, so consecutive labels
 * look alike. The longer constructor then overwrites those values with the ones passed in.
 */
using System;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	public class CreateLabelCommand : AddDraftElementCommand
	{

		
		public CreateLabelCommand(AssociatedMode associatedMode, Priteza.Geom2D.Shapes.Rectangle2D rect)
		{
			Description = CommandsStrings.CREATE_LABEL;
			
			if(associatedMode == null)
			{
				throw new ArgumentNullException("associatedMode");
			}
			
         this.DraftElement = LabelConstructor.Construct(associatedMode, rect);

			Label label = Get.CurDraftElement as Label;
			// Mode equality limits the copying to a label in the same associated mode; FontData
			// and HatchProperties are taken through Clone and Copy rather than shared by
			// reference.
			if(label != null && label.Visible && label.AssociatedMode.Equals(associatedMode))
			{
				Label createdLabel = this.DraftElement as Label;
				createdLabel.FontData = label.FontData.Clone();
				createdLabel.Hatch = label.Hatch;
				createdLabel.HatchProperties = label.HatchProperties.Copy();
            createdLabel.FrameColor = label.FrameColor;
			}
		}

        /// <summary>
        /// Runs the first constructor first, then sets text, font, angle, frame color and hatch as
        /// given; fontData and hatchProperties are stored as passed, without Clone or Copy.
        /// </summary>
        public CreateLabelCommand(AssociatedMode associatedMode, Priteza.Geom2D.Shapes.Rectangle2D rect, string label, FontData fontData, double angle, System.Drawing.Color frameColor, Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.Hatches hatch, Priteza.Datamodel.Details.Common.HatchProperties hatchProperties) : this(associatedMode, rect)
        {
            Label labelObject = this.DraftElement as Label;
            labelObject.Text = label;
            labelObject.FontData = fontData;
            labelObject.Angle = angle;
            labelObject.FrameColor = frameColor;
            labelObject.Hatch = hatch;
            labelObject.HatchProperties = hatchProperties;
        }

    } // end of class
} // end of namespace
