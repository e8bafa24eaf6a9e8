/*
 * Builds the CAD export menu for murals in the current room, offering 2D and 3D DXF export of the
 * current mural, all murals or the current mural's group. Create checks the work mode and room
 * first, then CreateMenuItems assembles a two-level tree under one base item and wires each leaf's
 * Click handler. Every handler asks for a target file through a SaveFileDialog, collects murals or
 * their flat shapes from the global Get state, and hands them to Get.OperationManager.Execute
 * under one of the two operation signature strings. The 2D handlers choose shapes by the current
 * view mode, while the 3D handlers pass the murals themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text;

using Priteza.Framework;
using Priteza.Framework.Util.DXF;

using Priteza.Geom2D.Shapes;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.GroupObjects;



namespace Priteza.Framework.UI.Auxiliary
{
	public sealed class DxfMuralMenuBilder
	{
		#region Constants
		/// <summary>
		/// Signature strings that Get.OperationManager.Execute uses to pick which operation runs;
		/// the arguments each handler supplies follow them in the call.
		/// </summary>
		private const string ON_EXPORT_DXF_3D = "void ExportToDXF3D(string filename, GroupObject group)";
		private const string ON_EXPORT_MURAL_TO_DXF_2D = "void ExportMuralToDXF2D()";
		#endregion

		#region Fields
		private PritezaView m_view;
		/// <summary>
		/// Root of the menu tree; it is replaced on every successful Create call and cleared by
		/// DisposeMenu.
		/// </summary>
		private ToolStripMenuItem m_baseMenuItem;
		private ToolStripMenuItem m_geometry2DMenuItem;
		private ToolStripMenuItem m_curMuralExport2DMenuItem;
		private ToolStripMenuItem m_allMuralsExport2DMenuItem;
		private ToolStripMenuItem m_groupObjectMuralsExport2DMenuItem;

		private ToolStripMenuItem m_geometry3DMenuItem;
		private ToolStripMenuItem m_curMuralExport3DMenuItem;
		private ToolStripMenuItem m_allMuralsExport3DMenuItem;
		private ToolStripMenuItem m_groupObjectMuralsExport3DMenuItem;
		#endregion

		#region Constructor
		public DxfMuralMenuBilder(PritezaView view)
		{
			m_view = view;
		}
		#endregion


		#region Public methods...
		/// <summary>
		/// Returns null, meaning no menu, unless the UI is in mural work mode and a current room
		/// holds at least one mural, so callers must check the result.
		/// </summary>
		public ToolStripMenuItem Create()
		{
			if (Get.UIManager.WorkMode != WorkModes.Mural)
				return null;

			if (Get.CurRoom == null)
				return null;

			if (Get.CurRoom.Murals.Count == 0)
				return null;

			m_baseMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.CAD_MURAL_MENU_ITEM);
			m_baseMenuItem.Name = "m_baseMenuItem";
			m_baseMenuItem.AccessibleDescription = "DxfMuralMenuBilder";

			CreateMenuItems();

			return m_baseMenuItem;
		}
		/// <summary>
		/// Builds a 2D and a 3D submenu, each with current mural, all murals and current group
		/// entries wired to separate handlers. The submenus are attached to m_baseMenuItem at the
		/// end, so Create must set that field before calling this.
		/// </summary>
		private void CreateMenuItems()
		{
			m_geometry2DMenuItem = new AdvancedToolStripMenuItem("2D geometry"); // не локализовано
			m_geometry2DMenuItem.Name = "m_geometry2DMenuItem";
			m_geometry2DMenuItem.AccessibleDescription = "DxfMuralMenuBilder";

			m_curMuralExport2DMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.CURRENT_MURAL);
			m_curMuralExport2DMenuItem.Name = "m_curMuralExport2DMenuItem";
			m_curMuralExport2DMenuItem.AccessibleDescription = "DxfMuralMenuBilder";
			m_curMuralExport2DMenuItem.Click += OnCurMuralExport2DClick;

			m_geometry2DMenuItem.DropDownItems.Add(m_curMuralExport2DMenuItem);


			m_allMuralsExport2DMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.ALL_MURALS);
			m_allMuralsExport2DMenuItem.Name = "m_allMuralsExport2DMenuItem";
			m_allMuralsExport2DMenuItem.AccessibleDescription = "DxfMuralMenuBilder";
			m_allMuralsExport2DMenuItem.Click += OnAllMuralsExport2DClick;

			m_geometry2DMenuItem.DropDownItems.Add(m_allMuralsExport2DMenuItem);

			m_groupObjectMuralsExport2DMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.CURRENT_GROUP);
			m_groupObjectMuralsExport2DMenuItem.Name = "m_groupObjectMuralsExport2DMenuItem";
			m_groupObjectMuralsExport2DMenuItem.AccessibleDescription = "DxfMuralMenuBilder";
			m_groupObjectMuralsExport2DMenuItem.Click += OnGroupObjectExport2DClick;

			m_geometry2DMenuItem.DropDownItems.Add(m_groupObjectMuralsExport2DMenuItem);

			m_geometry3DMenuItem = new AdvancedToolStripMenuItem("3D geometry"); // не локализовано

			m_curMuralExport3DMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.CURRENT_MURAL);
			m_curMuralExport3DMenuItem.Name = "m_curMuralExport3DMenuItem";
			m_curMuralExport3DMenuItem.AccessibleDescription = "DxfMuralMenuBilder";
			m_curMuralExport3DMenuItem.Click += OnCurMuralExport3DClick;

			m_geometry3DMenuItem.DropDownItems.Add(m_curMuralExport3DMenuItem);

			m_allMuralsExport3DMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.ALL_MURALS);
			m_allMuralsExport3DMenuItem.Name = "m_allMuralsExport3DMenuItem";
			m_allMuralsExport3DMenuItem.AccessibleDescription = "DxfMuralMenuBilder";
			m_allMuralsExport3DMenuItem.Click += OnAllMuralsExport3DClick;

			m_geometry3DMenuItem.DropDownItems.Add(m_allMuralsExport3DMenuItem);

			m_groupObjectMuralsExport3DMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.CURRENT_GROUP);
			m_groupObjectMuralsExport3DMenuItem.Name = "m_groupObjectMuralsExport3DMenuItem";
			m_groupObjectMuralsExport3DMenuItem.AccessibleDescription = "DxfMuralMenuBilder";
			m_groupObjectMuralsExport3DMenuItem.Click += OnGroupObjectsExport3DClick;

			m_geometry3DMenuItem.DropDownItems.Add(m_groupObjectMuralsExport3DMenuItem);

			m_baseMenuItem.DropDownItems.Add(m_geometry2DMenuItem);
			m_baseMenuItem.DropDownItems.Add(m_geometry3DMenuItem);
		}


		/// <summary>
		/// Exports the current mural's outline: in floor view its ground shape, in wall view its
		/// shape on the room's currently visible face wrapped as an Area. In any other view mode
		/// the list stays empty, yet the operation still runs.
		/// </summary>
		private void OnCurMuralExport2DClick(object a, EventArgs b)
		{
			var saveFileDialog = new SaveFileDialog() { Filter = GetFilesFilter() };
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				var shapesOnFloor = new List<Area>();

				if (Get.UIManager.ViewMode == ViewModes.Floor)
				{
					shapesOnFloor.Add(Get.CurMural.GetShapeOnGround());
				}

				if (Get.UIManager.ViewMode == ViewModes.Wall)
				{
					var muralOnFace = new MuralOnFaceEx(Get.CurMural, Get.CurRoom.CurrentVisibleFace);
					shapesOnFloor.Add(new Area(muralOnFace.ShapeOnFace));
				}


				// The last argument is true only when floor view is active, so the operation knows
				// whether the areas came from the ground or from a face.
				Get.OperationManager.Execute(ON_EXPORT_MURAL_TO_DXF_2D,
						saveFileDialog.FileName, shapesOnFloor,
						Get.UIManager.ViewMode == ViewModes.Floor);
			}
		}

		private void OnAllMuralsExport2DClick(object a, EventArgs b)
		{
			var saveFileDialog = new SaveFileDialog() { Filter = GetFilesFilter() };
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				var shapesOnFloor = new List<Area>();

				if (Get.UIManager.ViewMode == ViewModes.Floor)
				{
					foreach (var mural in Get.CurRoom.Murals)
						shapesOnFloor.Add(mural.GetShapeOnGround());
				}
				if (Get.UIManager.ViewMode == ViewModes.Wall)
				{
					// In wall view only the murals that RoomShell.GetNearestMurals returns for the
					// current wall face are exported, each taken as its ShapeOnPlane on that face;
					// floor view takes every mural in the room.
					foreach (var mural in RoomShell.GetNearestMurals(Get.CurRoom.CurrentWallFace))
						shapesOnFloor.Add(new MuralOnFaceEx(mural, Get.CurRoom.CurrentWallFace).ShapeOnPlane);
				}

				Get.OperationManager.Execute(ON_EXPORT_MURAL_TO_DXF_2D,
						saveFileDialog.FileName, shapesOnFloor, Get.UIManager.ViewMode == ViewModes.Floor);
			}
		}

		private void OnGroupObjectExport2DClick(object a, EventArgs b)
		{
			var saveFileDialog = new SaveFileDialog() { Filter = GetFilesFilter() };
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				var shapesOnFloor = new List<Area>();

				// Ищем нужную группу
				GroupObject group = new GroupObject();
				// The first room group equal to the current mural's group is used; if the mural
				// has no group or none matches, group stays the freshly constructed GroupObject
				// and whatever murals it holds are exported.
				foreach (var groupObject in Get.CurRoom.GroupObjects)
				{
					if (Get.CurMural.Group != null && Get.CurMural.Group.IsEqual(groupObject))
					{
						group = groupObject;
						break;
					}
				}

				if (Get.UIManager.ViewMode == ViewModes.Floor)
				{
					foreach (var mural in group.Murals)
						shapesOnFloor.Add(mural.GetShapeOnGround());
				}
				if (Get.UIManager.ViewMode == ViewModes.Wall)
				{
					foreach (var mural in group.Murals)
						shapesOnFloor.Add(new MuralOnFaceEx(mural, Get.CurRoom.CurrentWallFace).ShapeOnPlane);
				}

				Get.OperationManager.Execute(ON_EXPORT_MURAL_TO_DXF_2D,
						saveFileDialog.FileName, shapesOnFloor, Get.UIManager.ViewMode == ViewModes.Floor);
			}
		}


		/// <summary>
		/// The 3D exports wrap the chosen murals in a MuralCollection and pass it with the file
		/// name; the view mode plays no part here.
		/// </summary>
		private void OnCurMuralExport3DClick(object a, EventArgs b)
		{
			var saveFileDialog = new SaveFileDialog() { Filter = GetFilesFilter() };
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				var mural = new MuralCollection();
				mural.Add(Get.CurMural);

				Get.OperationManager.Execute(ON_EXPORT_DXF_3D, saveFileDialog.FileName, mural);
			}
		}
		private void OnAllMuralsExport3DClick(object a, EventArgs b)
		{
			var saveFileDialog = new SaveFileDialog() { Filter = GetFilesFilter() };
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				var murals = new MuralCollection();

				foreach (var mural in Get.CurRoom.Murals)
					murals.Add(mural);

				Get.OperationManager.Execute(ON_EXPORT_DXF_3D, saveFileDialog.FileName, murals);
			}
		}
		private void OnGroupObjectsExport3DClick(object a, EventArgs b)
		{
			var saveFileDialog = new SaveFileDialog() { Filter = GetFilesFilter() };
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				GroupObject group = new GroupObject();
				// Same group lookup as the 2D group export, with the same fallback to a newly
				// constructed GroupObject.
				foreach (var groupObject in Get.CurRoom.GroupObjects)
				{
					if (Get.CurMural.Group != null && Get.CurMural.Group.IsEqual(groupObject))
					{
						group = groupObject;
						break;
					}
				}

				var murals = new MuralCollection();

				foreach (var mural in group.Murals)
					murals.Add(mural);

				Get.OperationManager.Execute(ON_EXPORT_DXF_3D, saveFileDialog.FileName, murals);
			}
		}

		/// <summary>
		/// A filter string alternates descriptions and patterns separated by bars: the two appends
		/// give "DXF files (*.dxf) |*.dxf|DWG (*.dwg)|*.dwg", two choices, with DXF first and
		/// therefore selected by default.
		/// </summary>
		private string GetFilesFilter()
		{
			var strB = new StringBuilder();
			strB.Append("DXF files (*.dxf) |*.dxf");
			strB.Append("|DWG (*.dwg)|*.dwg");

			return strB.ToString();
		}

		/// <summary>
		/// Clears only the stored references to the base item and the current-mural and all-murals
		/// 2D leaves.
		/// </summary>
		public void DisposeMenu()
		{
			m_allMuralsExport2DMenuItem = null;
			m_curMuralExport2DMenuItem = null;
			m_baseMenuItem = null;
		}
		#endregion
	}
}
