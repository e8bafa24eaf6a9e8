using System;
using System.Windows.Forms;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Create
{
	/// <summary>
	/// Provides a base for tools that work with graphic elements
	/// </summary>
	public class BaseCreateDraftElementTool : BaseDraftElementTool
	{
		#region Fields

		/// <summary>
		/// The create draft element tool type
		/// </summary>
		private CreateDraftElementTypes m_createType;
		private Point2D creationPoint;
		#endregion

		#region .ctor

		/// <summary>
		/// Initializes a new instance of the BaseCreateDraftElementTool class with specified tool manager.
		/// </summary>
		/// <param name="manager">Tool manager that must manage new class instance</param>
		public BaseCreateDraftElementTool(PritezaToolManager manager, bool snaping) : base(manager, snaping)
		{
			// Every create tool uses the same crosshair cursor from the skin.
			Cursor = Get.SkinManager.GetCursorById("Cursor_120.cur");
		}
		#endregion
		/// <summary>
		/// Tool mode
		/// </summary>
		public override ToolModes Mode
		{
			get
			{
				return ToolModes.Single;
			}
		}

		/// <summary>
		/// Gets create draft element tool type
		/// </summary>
		public CreateDraftElementTypes CreateType
		{
			get { return m_createType; }
			set { m_createType = value; }
		}

		/// <summary>
		/// Gets whether tool can be activated
		/// </summary>
		public override bool CanActivate
		{
			get
			{
				Priteza.Datamodel.Document.Document doc = Get.Document;
				if (doc == null)
					return false;

				// In output mode a current room is required before anything can be created.
				if (PritezaView.OutputMode && doc.CurrentRoom == null)
					return false;

				return true;
			}
		}

		protected override void OnActivate()
		{
			base.OnActivate();
			CreationPoint = Point2D.NaN;
		}

		protected Point2D CreationPoint
			{
				get { return creationPoint; }
				set { creationPoint = value; }
			}
		protected override void OnStartOperation()
		{
			base.OnStartOperation();

			// Each press sets the anchor again, and GetCurrentPlace measures from it to the
			// cursor.
			CreationPoint = ToolEventArgs.CursorPosition;
		}

		protected Rectangle2D GetCurrentPlace()
		{
			// No press yet means there is no area, and callers take null to mean nothing to draw
			// or create.
			if (CreationPoint.IsNaN())
				return null;

			return new Rectangle2D(CreationPoint, ToolEventArgs.CursorPosition);
		}

		protected override bool OnMouseMove()
		{
			base.OnMouseMove();

			return GetCurrentPlace() != null;
		}

		public override Rectangle2D GetDrawingBounds()
		{
			Rectangle2D place = GetCurrentPlace();
			if (place != null)
				place.Enlarge(10.0);

			return Tool.JoinDrawingBounds(base.GetDrawingBounds(), place);
		}
	}
}
