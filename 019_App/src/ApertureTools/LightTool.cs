/*
 * Places lights at the cursor, either as a copy of a light taken from the clipboard or as a new
 * light of the selected LightType. OnActivate captures the clipboard light once, and
 * OnEndOperation places it or creates the typed light, then lets the base class finish the
 * operation.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureTools
{
	public class LightTool : PlaceObjectTool
	{
		public override string InternalDescription
		{
			get
			{
				return $"Create Light Tool";
			}
		}

		public LightTool(PritezaToolManager manager)
			: base(manager, "PlaceLight.cur", false)
		{
		}
		
		private LightTypes curLightType;
		public static bool CreateFromClipboard { get; set; }

		/// <summary>
		/// Setting a type switches off clipboard placement.
		/// </summary>
		public LightTypes LightType
		{
			get
			{
				return curLightType;
			}
			set
			{
				CreateFromClipboard = false;
				curLightType = value;
			}
		}

		protected Light TempLight { get; private set; }

		protected override void OnActivate()
		{
			base.OnActivate();
			// The clipboard is read only on activation, so a light copied later is picked up on
			// the next activation.
			TempLight = CreateFromClipboard ? GetLightFromClipboard() : null;
		}

		protected override void OnEndOperation()
		{
			if (CreateFromClipboard && TempLight != null)
			{
				//Копируем параметры освещенности для нового образца
				new LightSettingsList().AddRange(TempLight.LightSettings);
				// A copy is placed instead of TempLight itself, so the same template serves every
				// placement until the tool is activated again.
				global::ApertureCommands.LightCommands.SetSpotOrPointLightLocation(TempLight.Copy(), ToolEventArgs.CursorPosition, true);
			}
			else
				global::ApertureCommands.LightCommands.SetLightTypeAtPoint(LightType, ToolEventArgs.CursorPosition, double.NaN);

			base.OnEndOperation();
		}		

		/// <summary>
		/// Returns an empty collection, so there are no object lines to snap to.
		/// </summary>
		protected override Line2DCollection GetObjectSnapLines()
		{
			return new Line2DCollection();
		}

		private Light GetLightFromClipboard()
		{
			var data = Clipboard.GetData();
			if (data == null)
				return null;
			else
				return data.Object as Light;
		}
	}
}
