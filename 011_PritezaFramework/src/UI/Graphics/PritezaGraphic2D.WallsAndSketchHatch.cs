/*
 * Draws parts of the 2D plan: wall hatch lines, wall-end masonry contours, DXF and image
 * underlays, and construction fills and outlines. It also decides whether room elements, murals
 * and dragged objects count as selected or current. The wall code compares rounded end points of
 * front and back faces, and of neighbouring walls met at the start and end knots. Selection and
 * mode checks read shared state through the Get accessors and the UI manager on every call, so
 * nothing is cached between frames. The construction fill picks hatch or solid from a user setting
 * and puts the Graphics clip back afterwards. SketchHatch fills a hatch path with a skin image as
 * a texture, sized to the construction bounds.
 */
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Datamodel.BuildingMaterials;
using Priteza.Datamodel.Additional;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Architect.Lights;
using Bitmap = System.Drawing.Bitmap;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Framework.UI.Graphics.HatchStructure;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Skin;
using Priteza.Datamodel.Architect.GroupObjects;

namespace Priteza.Framework.UI.Graphics
{
	public partial class PritezaGraphic2D : Graphic2D
	{
		#region Hatch
		/// <summary>
		/// Splits the shape into straight lines and strokes only those that do not join an end of
		/// the front face to an end of the back face. Such joining lines are the wall's end caps,
		/// and they are left out here.
		/// </summary>
		private void Draw(Wall wall, Priteza.Geom2D.Shapes.Shape shape, Pen pen)
        {
            var tmpLines = ShapeTools.CreateLinesFromShape(shape);

			//удаляем линии, которые лежат на контурах
			var lines = new Line2DCollection();
			// Only Line2D and Arc2D faces supply end points: the front face gives p1 and p2, and
			// the back face gives p3 and p4.
			Point2D p1 = Point2D.NaN, p2 = Point2D.NaN, p3 = Point2D.NaN, p4 = Point2D.NaN;
			var line = (wall.FrontFace as ConstructionFace).Shape as Line2D;
			if (line != null) { p1 = line.GetP1(); p2 = line.GetP2(); }
			var arc = (wall.FrontFace as ConstructionFace).Shape as Arc2D;
			if (arc != null) { p1 = arc.GetP1(); p2 = arc.GetP2(); }
			line = (wall.BackFace as ConstructionFace).Shape as Line2D;
			if (line != null) { p3 = line.GetP1(); p4 = line.GetP2(); }
			arc = (wall.BackFace as ConstructionFace).Shape as Arc2D;
			if (arc != null) { p3 = arc.GetP1(); p4 = arc.GetP2(); }

			// Rounding to whole units lets end points that differ by tiny floating errors still
			// match. For example, front P1 (0,0) and back P3 (0,200) match a hatch line from
			// (0.2,-0.3) to (0.1,199.8), because that line rounds to (0,0)-(0,200) and is skipped.
			var P1 = new Point2D(Math.Round(p1.X), Math.Round(p1.Y));
			var P2 = new Point2D(Math.Round(p2.X), Math.Round(p2.Y));
			var P3 = new Point2D(Math.Round(p3.X), Math.Round(p3.Y));
			var P4 = new Point2D(Math.Round(p4.X), Math.Round(p4.Y));

			foreach (Line2D l in tmpLines)
			{
				var P5 = l.GetP1();
				var P6 = l.GetP2();
				P5 = new Point2D(Math.Round(P5.X), Math.Round(P5.Y));
				P6 = new Point2D(Math.Round(P6.X), Math.Round(P6.Y));
				// The four nested tests reject a line whose one end is P1 or P2 and whose other
				// end is P3 or P4, in either direction. Every other line is kept.
				if (!((P1 == P5) && (P3 == P6 || P4 == P6)))
				{
					if (!((P1 == P6) && (P3 == P5 || P4 == P5)))
					{
						if (!((P2 == P6) && (P3 == P5 || P4 == P5)))
						{
							if (!((P2 == P5) && (P3 == P6 || P4 == P6)))
							{
								lines.Add(l);
							}
						}
					}
				}
			}

            foreach (Line2D l in lines)
            {
				DrawLine(pen, l);
            }
		}

		/// <summary>
		/// Draws the right front face at the end knot and the left front face at the start knot.
		/// Each face can be drawn for two reasons: a corner where the fronts do not meet, or a
		/// neighbour that is missing or made of a different material.
		/// </summary>
		private void DrawHeaps(Wall wall, Pen pen)
		{
			// At a knot shared by more walls, the contour is drawn only when this wall's front
			// face does not touch the neighbour's front face.
			if (wall.EndKnot.Walls.Count > 1) //кладка угла стен при углекладке
			{
				if (!IsFrontStartConnected(wall)) //кладка пересекается с другой кладкой углекладки (у стен одинаковый тип кладки)
				{
					DrawShape(wall.RightFrontFace.Shape, pen);
				}
			}
			if (wall.StartKnot.Walls.Count > 1) //кладка угла стен при углекладке
			{
				if (!IsFrontEndConnected(wall))
				{
					DrawShape(wall.LeftFrontFace.Shape, pen);
				}
			}

			//отрисовка контуров кладок
			Wall otherWall = wall.EndKnot.Walls.FirstOrDefault(w => w != wall);
			// A free end, with no other wall at the knot, always gets its contour.
			if (otherWall == null)
			{
				DrawShape(wall.RightFrontFace.Shape, pen);
			}
			else if (OutputMode) //для печати
			{
				// For print output the second Equals flag is the inverse of the hatch-filling
				// setting. The screen branch below always passes true, so the two modes can give
				// different results for the same pair of walls.
				if (!wall.BuildingMaterial.Equals(otherWall.BuildingMaterial, !Get.PritezaSettings.CurrentUserSettings.UseHatchConstructionFilling, false)) //кладки принадлежат разным стенам (разные материалы)
				{
					DrawShape(wall.RightFrontFace.Shape, pen);
				}
			}
			else
			{
				if (!wall.BuildingMaterial.Equals(otherWall.BuildingMaterial, true, false)) //кладки принадлежат разным стенам (разные материалы)
				{
					DrawShape(wall.RightFrontFace.Shape, pen);
				}
			}

			otherWall = wall.StartKnot.Walls.FirstOrDefault(w => w != wall);
			if (otherWall == null)
			{
				DrawShape(wall.LeftFrontFace.Shape, pen);
			}
			else if (OutputMode) //для печати
			{
				if (!wall.BuildingMaterial.Equals(otherWall.BuildingMaterial, !Get.PritezaSettings.CurrentUserSettings.UseHatchConstructionFilling, false)) //кладки принадлежат разным стенам (разные материалы)
				{
					DrawShape(wall.LeftFrontFace.Shape, pen);
				}
			}
			else
			{
				if (!wall.BuildingMaterial.Equals(otherWall.BuildingMaterial, true, false)) //кладки принадлежат разным стенам (разные материалы)
				{
					DrawShape(wall.LeftFrontFace.Shape, pen);
				}
			}
		}

		/// <summary>
		/// Checks whether the rounded start of this wall's front face coincides with either rounded
		/// end of the first other wall's front face at the end knot. If no other wall is there, it
		/// returns false. Example: (100.4,50.6) and (99.6,51.2) both round to (100,51), so the
		/// result is true.
		/// </summary>
		private Boolean IsFrontStartConnected(Wall wall)
		{
			var curWall = wall;
			Point2D p1 = new Point2D(Math.Round(curWall.FrontFace.StartPoint.X), Math.Round(curWall.FrontFace.StartPoint.Y));

			var wTmp = curWall.EndKnot.Walls.FirstOrDefault(w => w != curWall);
			if (wTmp == null) return false;
			Point2D p2 = new Point2D(Math.Round(wTmp.FrontFace.EndPoint.X), Math.Round(wTmp.FrontFace.EndPoint.Y));
			Point2D p3 = new Point2D(Math.Round(wTmp.FrontFace.StartPoint.X), Math.Round(wTmp.FrontFace.StartPoint.Y));

			return (p1 == p2) || (p1 == p3);
		}

		/// <summary>
		/// Mirrors the previous check: it uses this wall's front-face end point and the first other
		/// wall at the start knot.
		/// </summary>
		private Boolean IsFrontEndConnected(Wall wall)
		{
			var curWall = wall;
			Point2D p1 = new Point2D(Math.Round(curWall.FrontFace.EndPoint.X), Math.Round(curWall.FrontFace.EndPoint.Y));

			var wTmp = curWall.StartKnot.Walls.FirstOrDefault(w => w != curWall);
			if (wTmp == null) return false;
			Point2D p2 = new Point2D(Math.Round(wTmp.FrontFace.EndPoint.X), Math.Round(wTmp.FrontFace.EndPoint.Y));
			Point2D p3 = new Point2D(Math.Round(wTmp.FrontFace.StartPoint.X), Math.Round(wTmp.FrontFace.StartPoint.Y));

			return (p1 == p2) || (p1 == p3);
		}

		#endregion

		public void DrawUnderlayDxf(UnderlayDxf underlayDxf)
		{
			// Alpha is Transparency×255 cast to int, so a higher Transparency gives a more opaque
			// pen, and 0.5 gives 127. Color.FromArgb throws if the alpha falls outside 0..255, so
			// Transparency must stay within 0..1.
			using (var pen = new Pen(Color.FromArgb((Int32)((underlayDxf.Transparency) * 255), ColorSchema.FontColor), 1.5f))
			{
				foreach (UnderlayDxfLayer layer in underlayDxf.Layers)
				{
					if (layer.Visible)
					{
						// Only visible layers are drawn, each path moved into place by the
						// underlay's matrix.
						DrawShape(layer.GeneralPath.CreateTransformedPath(underlayDxf.Matrix), pen);
					}
				}
			}
		}

		public void DrawUnderlayImage(UnderlayImage underlayImage)
		{
			if (underlayImage == null)
			{
				return;
			}

			var transform = new AffineTransform(underlayImage.GetTransformMartix());

			// For an inverted view, the transform is rebuilt from a helper object placed at the
			// image's lower corner and turned by 180°. It is then mirrored along X and shifted
			// back by the helper's thickness.
			if (base.Inverted)
			{
				var mirrorObj = new Transformed2DObject(new Area(underlayImage.Shape))
				{
					LocationY = underlayImage.Location.Y - underlayImage.Height,
					LocationX = underlayImage.Location.X,
					Angle = underlayImage.Angle + 180
				};

				transform = mirrorObj.Matrix;
				transform.Scale(-1, 1);
				transform.Translate(0, -mirrorObj.Thickness);
			}

			DrawImage(underlayImage.Image, underlayImage.Shape, transform, underlayImage.Transparency);
		}

		public void DrawWarning(String message, Point2D position)
		{
			// The font is created and disposed on each call.
			var font = new Font("Arial", 16f, FontStyle.Bold);

			DrawString(message, font, Brushes.Red, position);

			font.Dispose();
		}


		/// <summary>
		/// Read from the UI manager on every access, so a mode change takes effect on the next
		/// draw.
		/// </summary>
		protected static WorkModes WorkMode
		{
			get
			{
				return Get.UIManager.WorkMode;
			}
		}

		protected ViewModes ViewMode
		{
			get
			{
				return Get.UIManager.ViewMode;
			}
		}


		private static Color AddedObjectGroupFillingColor = Color.FromArgb(100, Color.Gray);
		private static readonly Color AddedObjectGroupFillingDisabledColor = Color.White;
		private static Color AddedBackgroundObjectGroupFillingColor = Color.FromArgb(100, Color.LightSteelBlue);
		private static Color AddedObjectGroupBorderColor = Color.Blue;
		private static Color AddedObjectGroupBorderDisabledColor = Color.Black;
		private static readonly Font SmallTextFont = new Font(FontFamily.GenericSansSerif, 7f, FontStyle.Regular);
		private static readonly Color TextColor = Color.Black;
		private static readonly Color TextBorderColor = Color.Black;
		private static readonly Color TextBackgroundColor = Color.LightGray;
		private static readonly Font TextFont = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Regular);
		/// <summary>
		/// The Lazy wrappers create these GDI objects on first use. They are static, so all
		/// renderers of this class share them.
		/// </summary>
		private static readonly Lazy<Pen> DarkGreenPen = new Lazy<Pen>(() => new Pen(Color.DarkGreen));
		private static readonly Lazy<SolidBrush> TransparentBlueBrush = new Lazy<SolidBrush>(() => new SolidBrush(Color.FromArgb(40, Color.Blue)));
		private static SolidBrush cachedBrush = null;
		private static Pen cachedPen = null;

		/// <summary>
		/// Returns false in dimension view or for an element with no room. A grouped element counts
		/// as selected if any of these holds: it, its group or its root group is among the selected
		/// elements of the current room; the current group object contains it or one of its
		/// ancestor groups; or it belongs to the active group. Otherwise the mural or room-object
		/// collection of its room decides.
		/// </summary>
		protected virtual Boolean IsSelected(RoomElement element)
		{
			if (DimensionViewMode)
			{
				return false;
			}

			if (element.Room == null)
			{
				return false;
			}

			var mural = element as Mural;
			var roomObject = element as RoomObject;

			if (element.Group != null)
			{
				// Selection is read from the current room, not from element.Room.
				Room room = Get.CurRoom;

				List<RoomElement> selElements = room.GetSelectedElements();

				if (selElements.Count > 0)
				{
					if (selElements.Contains(element))
					{
						return true;
					}

					if (selElements.Contains(element.Group))
					{
						return true;
					}

					if (selElements.Contains(element.GetRootParentGroup()))
					{
						return true;
					}
				}

				if (room.CurrentGroupObject != null)
				{
					if (room.CurrentGroupObject.Contains(element))
					{
						return true;
					}

					if (ContainsListRecursiveInRecursive(element.Group))
					{
						return true;
					}
				}

				var curGroup = Get.GetCurrentRoomElement(Get.UIManager.WorkMode) as GroupObject;

				// With the explorer closed and a current group for the work mode, this branch
				// decides the result outright and skips the checks below.
				if (!Get.UIManager.ExplorerActivated() && curGroup != null)
				{
					if (curGroup == element.Group)
					{
						return true;
					}
					return curGroup.ContainsElement(element.Group);
				}
				else
				{
					var curRoomElement = Get.GetCurrentRoomElement();

					if (curRoomElement != null)
					{
						// Two elements count as the same selection when they share a root parent
						// group.
						var curGroupObj = curRoomElement.GetRootParentGroup();
						var elementGroup = element.GetRootParentGroup();

						if (curGroupObj != null && elementGroup != null)
						{
							if (curGroupObj == elementGroup)
							{
								return true;
							}
						}
					}
				}

				// Falls back to the current group object. Without one, only the element's own
				// collection selection counts.
				curGroup = Get.GetCurrentGroupObject();
				if (curGroup == null)
				{
					if (mural != null)
					{
						return mural.Room.Murals.IsSelected(mural);
					}

					if (roomObject != null)
					{
						return roomObject.Room.RoomObjects.IsSelected(roomObject);
					}

					return false;
				}

				if (element.Group == curGroup)
				{
					return true;
				}
				if (curGroup.ContainsElement(element.Group))
				{
					return true;
				}
			}
			else
			{
				if (mural != null)
				{
					if (mural.Room.Murals.IsSelected(mural))
					{
						return true;
					}
				}

				if (roomObject != null)
				{
					if (roomObject.Room.RoomObjects.IsSelected(roomObject))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Walks up the parent chain through group.Group and returns true at the first ancestor
		/// that the current group object contains. The caller at 293 calls it only when
		/// CurrentGroupObject is not null.
		/// </summary>
		Boolean ContainsListRecursiveInRecursive(GroupObject group)
		{
			if (Get.CurRoom.CurrentGroupObject.Contains(group))
			{
				return true;
			}
			else
			{
				if (group.Group == null)
				{
					return false;
				}
				else
				{
					return ContainsListRecursiveInRecursive(group.Group);
				}
			}
		}

		/// <summary>
		/// Searches depth-first through nested child groups, so an element counts at any nesting
		/// depth.
		/// </summary>
		protected Boolean IsCurrentElementInGroup(RoomElement element, GroupObject group)
		{
			if (group.Contains(element))
			{
				return true;
			}

			foreach (GroupObject typedGroup in group.Children.OfType<GroupObject>())
			{
				if (IsCurrentElementInGroup(element, typedGroup))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Applies only when hidden objects are drawn and onlyElement is set. It is true when the
		/// element is the object being transformed, sits inside the dragged group, or is the room
		/// object of a dragged light.
		/// </summary>
		protected bool IsDraggingHiddenObject(RoomElement element, Boolean onlyElement)
		{
			if (DrawHiddenObject && onlyElement)
			{
				var curTransformed = Priteza.Framework.UI.Tools.ToolManager.CurrentTransformedObject;

				GroupObject curTransformedGroup;
				if ((curTransformedGroup = curTransformed as GroupObject) != null)
				{
					if (IsCurrentElementInGroup(element, curTransformedGroup))
					{
						return true;
					}
				}

				if (curTransformed == element)
				{
					return true;
				}

				RoomObjectLight curTransformedLight;
				if ((curTransformedLight = curTransformed as RoomObjectLight) != null)
				{
					if (curTransformedLight.RoomObject == element)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Проверка активен ли вид мурали. 
		/// Разрешаем обводку мурали только, когда она выделена.
		/// </summary>
		protected virtual Boolean IsCurrent(Mural mural)
		{
			if (mural.Room == null)
			{
				return false;
			}

			// Example: ViewMode MuralCaps with WorkMode RoomObject gives false, and WorkMode Mural
			// gives true in any non-dimension view.
			Boolean isRightMode = (!DimensionViewMode
				&& (WorkMode == WorkModes.Mural
				|| ((ViewMode == ViewModes.Mural || ViewMode == ViewModes.MuralCaps) && WorkMode != WorkModes.RoomObject)));

			// A mural is current only when it is its room's current mural, the mode fits, and no
			// room object or mural is selected.
			return		mural == mural.Room.CurrentMural
				&& isRightMode
				&& !IsAnythingSelected;
		}

		private Boolean IsAnythingSelected
		{
			get
			{
				Room currentRoom = Get.CurRoom;

				if (currentRoom == null)
				{
					return false;
				}

				// Sums the selected room objects and murals of the current room. With no current
				// room, nothing counts as selected.
				return currentRoom.RoomObjects.Selected.Count + currentRoom.Murals.Selected.Count > 0;
			}
		}

		public void DrawConstructionBuildingMaterial(Priteza.Geom2D.Shapes.Shape shape,
			Construction construction)
		{
			var tframe = new AffineTransform(Matrix);
			//clear the clip so that it replaces the clip set before in base classes

			var oldClip = Graphics.Clip;
			Graphics.ResetClip();
			if (Get.PritezaSettings.CurrentUserSettings.UseHatchConstructionFilling)
			{
				BuildingMaterialDrawingHelper.Instance.DrawHatch(this, tframe, construction, shape);
			}
			else
			{
				BuildingMaterialDrawingHelper.Instance.DrawSolid(this, shape, construction.BuildingMaterial, PrintPreviewMode);
			}
			//reset clip

			Graphics.Clip = oldClip;
		}

		/// <summary>
		/// Converts the shape with the current view matrix into a GraphicsPath and strokes it with
		/// a temporary pen, which is disposed after drawing.
		/// </summary>
		public void DrawConstructionContour(Priteza.Geom2D.Shapes.Shape shape,
			Color penColor, float penThickness)
		{
			var tframe = new AffineTransform(Matrix);

			var path = Converter.Shape2GraphicsPath(shape, tframe);

			using (Pen p = new Pen(penColor, penThickness))
			{
				Graphics.DrawPath(p, path);
			}
		}
	}

	namespace HatchStructure
	{
		/// <summary>
		/// Base parameters are default HatchParameters with -1. The construction transform and
		/// shape are optional, and both change how the texture is sized and placed.
		/// </summary>
		class SketchHatch : Hatch
		{
			private string _imagePath;

			AffineTransform _constructionTramsform;
			Priteza.Geom2D.Shapes.Shape _construction;

			public SketchHatch(String name, AffineTransform transform, System.Drawing.Drawing2D.GraphicsPath path,
				Graphic2D graphics, String imagePath, AffineTransform constructionTransform = null, Priteza.Geom2D.Shapes.Shape constructionShape = null)
				: base(transform, path, graphics, new global::Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.HatchParameters(), -1)
			{
				this.Name = name;
				this._imagePath = imagePath;
				this._constructionTramsform = constructionTransform;
				this._construction = constructionShape;
			}

			public override void DrawHatchedShape()
			{
				var r = hatchPath.GetBounds();

				var rectangle = new Rectangle2D(r.X, r.Y, r.Width, r.Height);
				// The clip intersects with the current one and is restored after the fill.
				var previousClip = graphic.Graphics.Clip;
				// The clip is intersected with the hatch path and restored on both exits,
				// including when no image is found.
				graphic.Graphics.SetClip(new System.Drawing.Region(hatchPath), System.Drawing.Drawing2D.CombineMode.Intersect);

				var b = GetTextureBrush();
				if (b == null)
				{
					graphic.Graphics.Clip = previousClip;
					return;
				}

				graphic.Graphics.FillPath(b, hatchPath);
				graphic.Graphics.Clip = previousClip;
			}

			protected System.Drawing.TextureBrush GetTextureBrush()
			{

				// A missing skin image gives a null brush, and DrawHatchedShape then draws
				// nothing.
				var image = Get.SkinManager.GetImageById(this._imagePath);
				if (image == null)
				{
					return null;
				}

				var t = image;
				TextureBrush textureBrush = null;

				// A wide construction resizes the image to its own width by the construction
				// height. A tall one is first turned 90°, then resized to the construction width
				// by the turned image's height. Example: a 64×32 image with bounds 20×300 turns to
				// 32×64 and becomes 20×64; with bounds 300×20 it becomes 64×20.
				if (_construction != null)
				{
					var rect = _construction.GetBounds();

					var height = (int)rect.Height;
					var width = t.Width;

					Image s = null;
					if (rect.Width < rect.Height)
					{
						s = new Bitmap(t);
						s.RotateFlip(RotateFlipType.Rotate90FlipNone);

						height = s.Height;
						width = (int)rect.Width;

						t = new Bitmap(s, new Size(width, height));
					}
					else
						t = new Bitmap(t, new Size(width, height));
					// The resized bitmaps are temporary and disposed here once the brush holds the
					// image.
					textureBrush = new TextureBrush(t);
					t.Dispose();
					if (s != null)
						s.Dispose();
				}
				else
				{
					// Without a construction shape, the skin image is used unchanged and not
					// disposed here.
					textureBrush = new TextureBrush(t);
				}

				// MultiplyTransform prepends by default, so the construction transform is applied
				// to texture coordinates before the hatch transform.
				textureBrush.MultiplyTransform(hatchTransform.GetMatrix());
				if (_constructionTramsform != null)
				{
					textureBrush.MultiplyTransform(_constructionTramsform.GetMatrix());
				}

				return textureBrush;
			}

			/// <summary>
			/// Empty on purpose: the texture fill is the whole hatch, so no line pattern is drawn.
			/// </summary>
			public override void DrawLines(Priteza.Geom2D.Shapes.Line2D line1, Priteza.Geom2D.Shapes.Line2D line2, Priteza.Geom2D.Shapes.Rectangle2D bounds, Priteza.Geom2D.Point2D lineCenter1, Priteza.Geom2D.Vector2D perpendicular)
			{
			}


		}
	}
}
