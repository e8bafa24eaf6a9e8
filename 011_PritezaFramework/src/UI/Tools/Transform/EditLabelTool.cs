/*
 * A one-shot label edit tool. Activating it picks the label under the original cursor position,
 * selects it, and opens LabelEditor on it. The next start or end of an operation invalidates that
 * label for a resize, clears it, leaves edit mode and restores the default tool. The label is kept
 * in MadLabel, and its setter mirrors it into ToolManager.CurrentTransformedObject.
 */
using System.Windows.Forms;
using Priteza.Framework.UI.Tools;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect;
using Label = Priteza.Datamodel.DraftElements.Labels.Label;

namespace Priteza.Framework.UI.Tools.Transform
{
    public class EditLabelTool : BaseDraftElementTool
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
		public EditLabelTool(PritezaToolManager manager):base(manager,false)
        {
            Cursor= Cursors.Default;
		}

        /// <summary>
        /// Tento tool lze pouzit pouze v tomto modu modu.
        /// </summary>
        public override ToolModes Mode=>ToolModes.ComplicatedEdit;

		#region EditLabelTool Members

		private Label label;

		/// <summary>
		/// Setting this also sets ToolManager.CurrentTransformedObject, so clearing the label
		/// clears the manager's transformed object too.
		/// </summary>
		private Label MadLabel
		{
			get { return label;}
			set 
			{
				label = value;
				ToolManager.CurrentTransformedObject=value;
			}
		}
		#endregion

		protected override void OnActivate()
		{
			base.OnActivate();
			ChangeLabel();
		}

        protected override void OnStartOperation()
        {
            base.OnStartOperation();
            EndRotateLabel();
        }


		private void ChangeLabel()
		{
			// The original cursor position is turned into view coordinates before any hit test.
			Point2D m=Transform(ToolEventArgs.OriginalCursorPosition, View);

            DraftPageElement pageElement=null;

            // In local draft mode with a current custom page, the hit test returns a page
            // component. That component is kept only when its draft element is a Label.
            if (Priteza.Framework.DraftElements.DraftElementManager.Mode == Priteza.Framework.DraftElements.DraftElementsMode.Local && Priteza.Framework.Get.CurrentCustomPage != null)
            {
                pageElement = DraftElementManager.GetDraftElementComponent(m, View.GetScale(), View.InnerGraphicsScale, View.UnitScale, View.IsInvertedCoordSystem) as DraftPageElement;
                if (pageElement != null)
                {
                    MadLabel = pageElement.DraftElement as Label;
                    if (MadLabel == null)
                    {
                        pageElement = null;
                    }
                }
            }
            else
            {
                // Otherwise the hit test returns the draft element directly and uses the tool's
                // own Scale.
                MadLabel =
                    Priteza.Framework.DraftElements.DraftElementManager.GetDraftElement(m, View.GetScale(), Scale,
                        View.UnitScale, View.IsInvertedCoordSystem) as Label;
            }
			
			if(MadLabel!=null)
			{
				Priteza.Framework.DraftElements.DraftElementManager.DeselectAll();
                // In local page mode the page component is selected rather than the bare label.
                if (pageElement == null)
                {
                    Priteza.Framework.DraftElements.DraftElementManager.Select(MadLabel);
                }
                else
                {
                    Priteza.Framework.DraftElements.DraftElementManager.Select(pageElement);
                }

                Priteza.Framework.DraftElements.LabelEditor.Instance.Edit(View, MadLabel); 
			}
		}
		
        protected override bool OnMouseMove()
        {
            var result = base.OnMouseMove();
            // While a label is held the move counts as handled, whatever the base returned.
            if (MadLabel == null)
                return result;

            return true;
        }

		/// <summary> 
		/// Akce po uvolneni mysi
		/// </summary> 
        protected override void OnEndOperation()
        {
            base.OnEndOperation();
            EndRotateLabel();
        }

        /// <summary>
        /// This runs from both OnStartOperation and OnEndOperation. The label is invalidated before
        /// it is cleared, because clearing loses the reference. Edit mode is cancelled and the
        /// default tool restored even when no label was found.
        /// </summary>
        private void EndRotateLabel()
        {
            if (MadLabel != null)
            {
                ChangeManager.Invalidate(MadLabel, ChangeAspect.Resize);
                MadLabel = null;
            }

            Manager.CancelEditMode(false);
            Get.UIManager.SetDefaultToolType();
        }
	
        protected override void Draw(PritezaGraphic2D g)
        {
            base.Draw(g);
        }

        public override Rectangle2D GetDrawingBounds()
        {
            if (MadLabel != null)
            {
                // The label's text bounds get a 10-unit margin and are joined with the base
                // bounds, so the redraw area covers the label.
                Rectangle2D bounds = MadLabel.TextBounds.Clone();
                if (bounds != null)
                    bounds.Enlarge(10);

                return JoinDrawingBounds(bounds, base.GetDrawingBounds());
            }

            return base.GetDrawingBounds();
        }
    }
}
