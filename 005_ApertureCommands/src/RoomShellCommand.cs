using Priteza.Framework;
using Priteza.Datamodel.DivisionMall;
using Priteza.Datamodel.DivisionMall.Hardware;
using Priteza.Framework.UI.Basic;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Geom2D;
using Priteza.Framework.UI;
using Priteza.Datamodel.Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Geom2D;
using Priteza.Framework.Architect3D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Sanitary;
using Priteza.Framework.UI.Basic.UIElements;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.UI.Auxiliary;
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Common.PropertyTypes;
using Priteza.Datamodel.DataCollections;
using Priteza.Datamodel.Patterns.Hardware;
using Priteza.Datamodel.Patterns.Impacts;
using Priteza.Framework.Forms;
using Priteza.Datamodel.Patterns.Furnishing;
using Priteza.Datamodel.Stairs;
using Priteza.Datamodel.DrametroStock;
using Priteza.Framework.Architect3D.Interfaces;
using Priteza.Framework.DrametroStock;
using Priteza.Datamodel.DrametroStock.Components;
using Priteza.Datamodel.Architect.Walls;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Patterns.Geometric2d;
using Priteza.Framework.UI.Tools.Objects;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d.Kitchen;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util.FileUtils;
using Priteza.Providing.Impacto;
using Priteza.ReportsGenerator;
using Priteza.Datamodel.Patterns.Doors;
using Priteza.Datamodel.Patterns.Windows;

namespace ApertureCommands
{
    public class RoomShellCommand : ElementSelection
    {
		/// <summary>
		/// Room objects are added before murals, each in reverse sorted order. A missing current
		/// room adds nothing.
		/// </summary>
		protected override void PopulateAt(Point2D position)
		{
			Room currentRoom = Priteza.Framework.Get.CurRoom;
			if (currentRoom == null) return;

			foreach (RoomObject roomObject in RoomShell.GetReverseSortedRoomObjects(currentRoom))
			{
				AddElementsAt(roomObject, position);
			}
			foreach (Mural mural in RoomShell.GetReverseSortedMurals(currentRoom))
			{
				AddElementsAt(mural, position);
			}
		}
	}
}
