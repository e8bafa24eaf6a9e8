/*
 * Provides a face-selection tool for murals in the current room. When a click operation ends, it
 * places murals through PlaceMuralCommand or opens a dimension editor. Hit testing checks murals
 * before other room objects, taking the first match in the order RoomShell returns them. When
 * nothing is hit and a mural is current, that mural's distance dimensions are built on demand and
 * hit-tested. Edits typed into the distance and size text boxes apply to the current mural.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.DraftElements.Dimensions;

namespace ApertureCommands
{
    public class MuralEditTool : FaceSelectTool
    {
		public MuralEditTool(ToolManager toolManager) : base(toolManager)
		{
		}
		
		/// <summary>
		/// Exactly one action runs, in priority order. Alt passes the mural HitMural finds under
		/// the original cursor. Otherwise the tool manager's collected background objects are
		/// passed. Otherwise, if face selection handled nothing, an active editing dimension opens
		/// its editor, or a mural is placed at the cursor with the Control state. The base call
		/// always runs last.
		/// </summary>
		protected override void OnEndOperation()
		{
			if (ToolEventArgs.Alt)
			{
				new PlaceMuralCommand(HitMural(ToolEventArgs.OriginalCursorPosition)).Invoke(true);
			}
			else if (ToolManager.BackObjects.Count > 0)
			{
				// Every background object must be a RoomElement, because Cast throws
				// InvalidCastException on any other type.
				new PlaceMuralCommand(new List<RoomElement>(ToolManager.BackObjects.Cast<RoomElement>())).Invoke(true);
			}
			else if (!ProcessFaceSelection())
			{
				if (base.EditingDimension != null)
				{
					ShowDimensionEditor(base.EditingDimension);
				}
				else
				{
					new PlaceMuralCommand(ToolEventArgs.OriginalCursorPosition, ToolEventArgs.Control).Invoke(true);
				}
			}
			base.OnEndOperation();
		}

		/// <summary>
		/// With a room selection active, murals are tested first and then other room objects, and a
		/// grouped hit resolves to its root parent group. Without a selection, only murals are
		/// tested, and the hit is returned ungrouped. Misses fall through to the base result and
		/// then to the current mural's dimensions.
		/// </summary>
		protected override object GetBackgroundObject(Point2D p)
		{
			// The cursor is reset on every hit test, whatever is found.
			ChangeCursor(Cursors.Default);

			Room curRoom = Get.CurRoom;
			if (curRoom != null)
			{
				if (Get.CurRoom.GetSelectedElements().Any())
				{
					foreach (Mural mural in RoomShell.GetReverseSortedMurals(curRoom))
					{
						if (!mural.Hidden && mural.GetShapeOnGround().Contains(p))
						{
							if (mural.Group != null)
							{
								return mural.GetRootParentGroup();
							}
							return mural;
						}
					}
					foreach (RoomObject roomObject in RoomShell.GetReverseSortedRoomObjects(curRoom))
					{
						if (!roomObject.Hidden)
						{
							if (roomObject.GetShapeOnGround().Contains(p))
							{
								if (roomObject.Group != null)
								{
									return roomObject.GetRootParentGroup();
								}
								return roomObject;
							}
							else if (roomObject is Priteza.Datamodel.Architect.Impacts.Impact &&
								(roomObject as Priteza.Datamodel.Architect.Impacts.Impact).GetShapeOnGroundEx(View.GetScale()).Contains(p))
							{
								return roomObject;
							}
						}
					}
				}
				else
				{
					foreach (Mural mural in RoomShell.GetReverseSortedMurals(curRoom))
					{
						if (!mural.Hidden && mural.GetShapeOnGround().Contains(p))
						{
							return mural;
						}
					}
				}
			}
			object backgroundObject = base.GetBackgroundObject(p);
			if (backgroundObject == null && Get.CurMural != null)
			{
				Mural mural2 = Get.CurMural;
				// Dimensions are built lazily here so that GetEditingDimension has something to
				// test against.
				if (mural2.Dimensions == null)
				{
					DimensionsBuilder.UpdateDistanceDimensionsOnFloor(mural2);
				}
				// Returns null when neither the base nor any dimension is under the point.
				return GetEditingDimension(mural2.Dimensions, p) ?? backgroundObject;
			}
			return backgroundObject;
		}

		public override bool IsReadyForStartEdit(Point2D p)
		{
			return Get.CurMural.GetShapeOnGround().Contains(p);
		}

		/// <summary>
		/// Cycles through stacked murals under a point. With visible murals [A, B, C] all
		/// containing the point and B current, the search starts after B and returns C. With C
		/// current the loop is empty, so it falls back to the first visible hit, A. If the current
		/// mural is absent, IndexOf gives -1 and the search starts at index 0.
		/// </summary>
		private static Mural HitMural(Point2D point)
		{
			Room curRoom = Get.CurRoom;
			if (curRoom == null)
			{
				return null;
			}
			List<Mural> murals = new List<Mural>(RoomShell.GetReverseSortedMurals(curRoom));
			Mural curMural = Get.CurMural;
			if (curMural != null && curMural.GetShapeOnGround().Contains(point))
			{
				for (int i = murals.IndexOf(curMural) + 1; i < murals.Count; i++)
				{
					Mural mural2 = murals[i];
					if (!mural2.Hidden && mural2.GetShapeOnGround().Contains(point))
					{
						return mural2;
					}
				}
			}
			return murals.FirstOrDefault(a => !a.Hidden && a.GetShapeOnGround().Contains(point));
		}

		/// <summary>
		/// A selected element under the point counts as a hit even outside the current mural.
		/// Otherwise only the current mural's ground shape decides.
		/// </summary>
		public override bool IsSelectedObjectInPoint(Point2D p)
		{
			if (Get.CurMural == null)
			{
				return false;
			}
			List<RoomElement> selectedElements = Get.CurRoom.GetSelectedElements();
			if (selectedElements.Any())
			{
				RoomElement roomElement = GetBackgroundObject(p) as RoomElement;
				if (roomElement != null && selectedElements.Contains(roomElement))
				{
					return true;
				}
			}
			return Get.CurMural.GetShapeOnGround().Contains(p);
		}

		protected override void SetNewDistanceFromTextBox(Vector3D shift)
		{
            // A NaN shift from the text box is ignored, so no translate command is created.
            if (Vector3D.IsNaN(shift))
                return;

			new TranslateElementsCommand(FrameworkStrings.SET_DISTANCE, new List<RoomElement>() { Get.CurMural }, shift, Get.UIManager.WorkMode, true).Invoke(true);
		}

		protected override void SetObjectSizeFromTextBox(double size, SimpleDimension.MeasurementTypes sizeType)
		{
			if (sizeType == SimpleDimension.MeasurementTypes.Width)
			{
				// The width is clamped to [1, 100000], so 0.5 becomes 1 and 200000 becomes 100000.
				new SetWidthCommand("Set width", Get.CurMural, Math.Min(100000.0, Math.Max(size, 1.0))).Invoke(true);
			}
			else if (sizeType == SimpleDimension.MeasurementTypes.Thickness)
			{
				// Thickness applies only to a PipeShaftMural, and no other mural type reacts. It
				// is assigned directly rather than through a command, then invalidated and updated
				// right away. Its lower bound is 1, with no upper bound.
				PipeShaftMural pipeShaftMural = Get.CurMural as PipeShaftMural;
				if (pipeShaftMural != null)
				{
					pipeShaftMural.SideThickness = Math.Max(size, 1.0);
					ChangeManager.Invalidate(pipeShaftMural, ChangeAspect.All);
					ChangeManager.PerformUpdate();
				}
			}
		}

		public override void Draw(Graphic2D g)
		{
			base.Draw(g);
			// Background objects are highlighted only while the view has a selection.
			if (!base.View.Selection.IsEmpty())
			{
				((LevelGraphic2D)g).HighlightSelectedRoomElements(ToolManager.BackObjects);
			}
		}
	}
}
