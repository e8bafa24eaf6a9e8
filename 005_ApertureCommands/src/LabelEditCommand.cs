/*
 * Starts text editing for the current draft element. Dimensions and auto-created simple output
 * symbols are excluded. For a label, OnInitialize works out the centre of the label's rotated text
 * box and asks the output editor to edit the text at that point. For any other element it switches
 * the work view's tool manager into editing mode.
 */
using System;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// Команда "EditLabel". Поддерживает только редактор чертежа.
    /// </summary>
    public class LabelEditCommand : DraftElementCommandBase
    {
        #region Properties

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                DraftElement draftElement = Get.CurDraftElement;
                if (draftElement == null)
                {
                    return false;
                }
                if (draftElement is Dimension)
                {
                    return false;
                }
                // Both conditions are needed; a user-created SimpleOutputSymbol stays editable.
                if (draftElement.AutoCreated && draftElement is SimpleOutputSymbol)
                {
                    return false;
                }
                return true;
            }
        }

        #endregion Properties

        #region Protected methods

        protected override void OnInitialize()
        {
            Label label = Get.CurDraftElement as Label;
            if (label != null)
            {
                // Half the text box size is the offset from its corner to its centre before
                // rotation.
                Vector2D startPoint = new Vector2D(label.TextBounds.Width/2, label.TextBounds.Height/2);
                // Degrees become radians, with the sign flipped in an inverted coordinate system;
                // Angle 90 gives π/2, or −π/2 when inverted.
                double angle = ((View.IsInvertedCoordSystem ? -1 : 1)*label.Angle*Math.PI/180);
                // The corner plus the rotated half-size vector gives the centre of the rotated
                // text box.
                Point2D point = new Point2D(label.TextBounds.MinX,label.TextBounds.MinY)+AffineTransform.GetRotateInstance(angle).Transform(startPoint);
                Get.OperationManager.Execute("void Output::EditOutputLabelText(Point2D)", point);
            }
            else
            {
                // Elements that are not labels get the general editing mode instead of in-place
                // text editing.
                Get.UIManager.StandardToolBar.WorkView.ToolManager.SwitchEditingMode();
            }
        }
        #endregion Protected methods
    }
}
