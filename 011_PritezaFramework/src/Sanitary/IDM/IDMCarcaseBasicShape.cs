/*
 * Derives a carcase's effective sizes and the positions where attached parts go, all from the
 * shape parameters t (depth), b (width), h (height), t_v and b_v that GetShapeParameter reads from
 * an IDM object's profile. GetCarcaseSize is the hub: for divided objects (a horizontal cabinet, a
 * wake shape or their direct children), blind plinths with a front and worktop angles, it turns
 * t_v into a full row depth, first filling an empty t_v from GetRowDepth, which samples matching
 * cabinets in the current room. The side thickness, plinth, ceiling filler and sink connector
 * methods all start from its (t, b, b_v) tuple and offset by BoardThickness. The sink helpers
 * slice the sink geometry into a cutout outline, place it with the connector, and extrude a
 * worktop around it.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Triangulation;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priteza.Framework.Sanitary.IDM
{
		public abstract partial class IDMCarcaseBasicShape
		{
			private const int ShapeCode = 142;

			/// <summary>
			/// Gets geometry in local coordinates.
			/// </summary>
			/// <param name="idmObject"></param>
			/// <returns></returns>
			public abstract Object3D Build(IDMObject idmObject);

			/// <summary>
			/// Gets width in mm (including visual part).
			/// </summary>
			/// <returns>Width in mm.</returns>
			public virtual double GetCarcaseWidth(IDMObject idmObject) { return GetShapeParameter(idmObject, "b"); }
			/// <summary>
			/// Gets depth in mm (excluding visual part).
			/// </summary>
			/// <returns>Thickness in mm.</returns>
			public virtual double GetCarcaseThickness(IDMObject idmObject) { return GetShapeParameter(idmObject, "t"); }
			/// <summary>
			/// Gets height in mm (including visual part).
			/// </summary>
			/// <returns>Height in mm.</returns>
			public virtual double GetCarcaseHeight(IDMObject idmObject) { return GetShapeParameter(idmObject, "h"); }
			/// <summary>
			/// Range counterparts of the size getters, looked up by the same parameter keys t, h
			/// and b.
			/// </summary>
			public virtual IDMProfileShapeParameter GetCarcaseThicknessRange(IDMObject idmObject) { return GetShapeRangeParameter(idmObject, "t"); }
			public virtual IDMProfileShapeParameter GetCarcaseHeightRange(IDMObject idmObject) { return GetShapeRangeParameter(idmObject, "h"); }
			public virtual IDMProfileShapeParameter GetCarcaseWidthRange(IDMObject idmObject) { return GetShapeRangeParameter(idmObject, "b"); }
			/// <summary>
			/// Gets left side thickness in mm.
			/// </summary>
			/// <param name="idmObject"></param>
			/// <returns>Left side thickness in mm.</returns>
			public virtual double GetCarcaseThicknessLeft(IDMObject idmObject)
			{
				// For a divided object t here is already the derived depth t_v - t +
				// BoardThickness and b_v is 0, while thicknessLeft below is the raw t parameter.
				var (t, b, b_v) = GetCarcaseSize(idmObject);
				double thicknessLeft = GetShapeParameter(idmObject, "t");

				double res = t + b_v;
				// Adding the raw t back restores the full depth. Example: raw t 40 and t_v 555
				// give a derived t of 531, so 531 > 40 and res becomes 531 + 24 = 555. For a plain
				// cabinet the derived and raw t are equal and res is t plus its t_v offset.
				if (t > thicknessLeft)
				{
					res += thicknessLeft - BoardThickness;
				}
				// A horizontal cabinet thicker than four boards (64 mm) ignores the sum above and
				// uses raw t plus one board, for example 100 gives 116.
				if (idmObject.TypeKeyClass == IDMTypeKeyClass.HorizontalCabinet)
				{
					if (thicknessLeft > 4.0 * BoardThickness)
					{
						res = thicknessLeft + BoardThickness;
					}
				}
				return res;
			}
			/// <summary>
			/// Gets right side thickness in mm.
			/// </summary>
			/// <param name="idmObject"></param>
			/// <returns>Right side thickness in mm.</returns>
			public virtual double GetCarcaseThicknessRight(IDMObject idmObject) { return GetCarcaseThicknessLeft(idmObject); }

			/// <summary>
			/// Cabinet shift in 3d (for base and wall cabinets).
			/// </summary>
			/// <param name="idmObject">IDM object.</param>
			/// <returns>Shift in 3d.</returns>
			public Vector2D GetCabinetShift(IDMObject idmObject)
			{
				// Divided objects, profile-less objects and types other than base and wall
				// cabinets get no shift.
				if (!IsBaseOrWallCabinet(idmObject))
				{
					return Vector2D.Zero;
				}

				double shiftX = 0.0;
				double shiftY = 0.0;

				// Missing keys leave that axis at 0. X comes from b_v and Y from t_v, and
				// GetRowDepth adds the Y part to a neighbour's thickness.
				if (idmObject.BasicProfile.ShapeParameters.ContainsKey("b_v"))
				{
					shiftX = idmObject.BasicProfile.ShapeParameters["b_v"].Value;
				}
				if (idmObject.BasicProfile.ShapeParameters.ContainsKey("t_v"))
				{
					shiftY = idmObject.BasicProfile.ShapeParameters["t_v"].Value;
				}

				return new Vector2D(shiftX, shiftY);
			}
			/// <summary>
			/// Checks if object is base cabinet or wall cabinet.
			/// </summary>
			/// <param name="idmObject">Object.</param>
			/// <returns>True if base or wall cabinet.</returns>
			protected bool IsBaseOrWallCabinet(IDMObject idmObject)
			{

				// The profile check comes last, so a true result guarantees BasicProfile is
				// non-null for callers such as GetCabinetShift that read it directly.
				if (idmObject.BaseType != IDMTypeKeys.BaseCabinet &&
					idmObject.BaseType != IDMTypeKeys.WallCabinet)
				{
					return false;
				}

				if (IsDivided(idmObject))
				{
					return false;
				}

				if (idmObject.BasicProfile == null)
				{
					return false;
				}
				return true;
			}
			/// <summary>
			/// Checks if object is a horizontal cabinet or wake shape, or is placed in one.
			/// </summary>
			/// <param name="idmObject">Object.</param>
			/// <returns>True if object is using division function.</returns>
			protected bool IsDivided(IDMObject idmObject)
			{
				// Only the immediate parent is inspected; a grandchild of a horizontal cabinet or
				// wake shape is not treated as divided.
				if (idmObject.TypeKeyClass == IDMTypeKeyClass.HorizontalCabinet)
				{
					return true;
				}

				if (idmObject.Parent != null &&
					idmObject.Parent.TypeKeyClass == IDMTypeKeyClass.HorizontalCabinet)
				{
					return true;
				}

				if (idmObject.TypeKeyClass == IDMTypeKeyClass.WakeShape)
				{
					return true;
				}

				if (idmObject.Parent != null &&
					idmObject.Parent.TypeKeyClass == IDMTypeKeyClass.WakeShape)
				{
					return true;
				}

				return false;
			}
			/// <summary>
			/// Gets virtual depth from model top view.
			/// </summary>
			/// <param name="idmObject">IDM object.</param>
			/// <returns>Virtual depth.</returns>
			public virtual double GetVirtualDepth(IDMObject idmObject)
			{
				// Returns zero unless a derived shape overrides it; GetVirtualWidth below behaves
				// the same.
				return 0.0;
			}
			/// <summary>
			/// Gets virtual width from model top view.
			/// </summary>
			/// <param name="idmObject">IDM object.</param>
			/// <returns>Virtual width.</returns>
			public virtual double GetVirtualWidth(IDMObject idmObject)
			{
				return 0.0;
			}

			/// <summary>
			/// Panel thickness in mm used for every board offset in this class; four times it (64
			/// mm) is the threshold for thick horizontal cabinets.
			/// </summary>
			protected double BoardThickness
			{
				get
				{
					return 16.0;
				}
			}
			protected double DefaultHeight
			{
				get
				{
					return 700.0;
				}
			}

			/// <summary>
			/// Gets the base cabinet worktop max height.
			/// </summary>
			public static double BaseCabinetWorktopMaxHeight
			{
				get
				{
					return 1200.0;
				}
			}

			protected static double DefaultGap
			{
				get
				{
					return 30.0;
				}
			}
			protected double DefaultOffset
			{
				get
				{
					return 30.0;
				}
			}
			protected double DefaultDepth
			{
				get
				{
					return 500.0;
				}
			}

			protected static double DefaultWidth
			{
				get
				{
					return 800.0;
				}
			}

			/// <summary>
			/// Gets depth of the cabinet row for a shallow cabinet.
			/// </summary>
			/// <param name="idmObject">IDM object.</param>
			/// <param name="thickness">Thickness in mm.</param>
			/// <param name="height">Height in mm.</param>
			/// <returns>Row depth, or the given thickness if not needed.</returns>
			protected double GetRowDepth(IDMObject idmObject, double thickness, double height)
			{
				// Only thin island-type objects are widened to a row depth; every other input
				// returns the given thickness unchanged.
				if (thickness < MinCabinetSize && IsIsland(idmObject, height))
				{
					// The row type starts as the object's own type. A cooker or inductor switches
					// it to base cabinet, a height over 1200 overrides that with tall cabinet, and
					// a remaining worktop angle maps to upper cabinet.
					IDMTypeKeys rowType = idmObject.BaseType;
					if (idmObject.HasEquipment(IDMEquipmentTypes.Inductor) || idmObject.HasEquipment(IDMEquipmentTypes.Cooker))
					{
						rowType = IDMTypeKeys.BaseCabinet;
					}
					if (height > BaseCabinetWorktopMaxHeight)
					{
						rowType = IDMTypeKeys.TallCabinet;
					}
					if (rowType == IDMTypeKeys.WorkTopAngle)
					{
						rowType = IDMTypeKeys.UpperCabinet;
					}

					// Fallback depth when no matching cabinet is found. It is decided by the
					// object's own BaseType and height, not by rowType, so an upper cabinet with a
					// cooker matches base cabinets but still falls back to 335.
					double depth = 555.0;
					if (idmObject.BaseType == IDMTypeKeys.UpperCabinet ||
						idmObject.BaseType == IDMTypeKeys.WorkTopAngle ||
						height > BaseCabinetWorktopMaxHeight)
					{
						depth = 335.0;
					}

					double maxDepth = 0.0;
					// With no current level or room the list stays empty, maxDepth stays 0 and the
					// fallback depth is used.
					List<RoomObject> roomObjects = new List<RoomObject>();
					RoomObjectCollection currentRoomObjects = Get.CurLevel?.CurrentRoom?.RoomObjects;
					if (currentRoomObjects != null)
					{
						roomObjects.AddRange(currentRoomObjects);
					}
					foreach (RoomObject roomObject in roomObjects)
					{
						IDMObjectData objectData = roomObject.SanitaryObject as IDMObjectData;
						// Only top-level cabinets of the chosen row type count; blind plinths and
						// divided classes are skipped so their own derived depths do not feed back
						// in.
						if (objectData != null &&
							objectData.IDMObject.Parent == null &&
							objectData.IDMObject.BaseType != IDMTypeKeys.BlindPlinth &&
							objectData.IDMObject.BaseType == rowType &&
							objectData.IDMObject.TypeKeyClass != IDMTypeKeyClass.WakeShape &&
							objectData.IDMObject.TypeKeyClass != IDMTypeKeyClass.HorizontalCabinet)
						{
							// A neighbour's row depth is its carcase thickness plus its front
							// shift, for example t 560 with t_v 20 gives 580. The deepest one
							// wins.
							double shift = IDMGeometryBuilder.Instance.GetCabinetShift(objectData.IDMObject).Y;
							double rowDepth = IDMGeometryBuilder.Instance.GetCarcaseThickness(objectData.IDMObject);
							rowDepth += shift;
							if (rowDepth > maxDepth)
							{
								maxDepth = rowDepth;
							}
						}
					}
					if (maxDepth > 0.0)
					{
						depth = maxDepth;
					}
					thickness = depth;
				}
				return thickness;
			}

			/// <summary>
			/// Builds blind plinth geometry.
			/// </summary>
			/// <param name="idmObject">IDM object.</param>
			/// <returns>Geometry.</returns>
			public virtual Object3D BuildPlinthBlind(IDMObject idmObject)
			{
				return new Object3DGroup();
			}

			/// <summary>
			/// Gets plinth connector.
			/// </summary>
			/// <param name="idmObject">IDM plinth object.</param>
			/// <returns>Connector.</returns>
			public virtual AbstractConnector GetPlinthConnector(IDMPlinthObject idmObject)
			{

				// The default plinth depth is the carcase depth plus its front offset.
				var (t, b, b_v) = GetCarcaseSize(idmObject);
				double width = b;
				double depth = t + b_v;

				if (idmObject.Parent != null)
				{
					// Under a blind plinth only the b_v part of the carcase size is used as depth.
					if (idmObject.Parent != null && idmObject.Parent.BaseType == IDMTypeKeys.BlindPlinth)
					{
						depth = b_v;
					}
					else if (IsDivided(idmObject.Parent))
					{
						// Same depth rule as GetCarcaseThicknessLeft, except the thick-cabinet
						// test compares the t parameter's DefaultValue rather than its current
						// Value.
						double thicknessLeft = GetShapeParameter(idmObject, "t");
						if (idmObject.Parent != null &&
							idmObject.Parent.TypeKeyClass == IDMTypeKeyClass.HorizontalCabinet &&
							idmObject.BasicProfile.ShapeParameters["t"].DefaultValue > 4 * BoardThickness)
						{
							depth = thicknessLeft + BoardThickness;
						}
						else
						{
							depth = t + thicknessLeft - BoardThickness;
						}

					}
				}

				var connector = new DefaultConnector();
				if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left ||
					idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Right)
				{
					// Side plinths need a parent to measure against; without one they get a
					// default connector.
					if (idmObject.Parent == null)
					{
						return new DefaultConnector();
					}

					bool left = idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left;

					// The left plinth sits one board in from the left at the back; the right one
					// sits one board in from the right edge, 48 mm plus one board behind the
					// front. Example: width 600 and depth 580 put the right plinth at (584, 516).
					Point2D pos = left ? new Point2D(BoardThickness, 0) : new Point2D(width - BoardThickness, depth - 48.0 - BoardThickness);
					if (left)
					{
						// For a left plinth, a connected base cabinet that supports a right plinth
						// and is shallower than this carcase moves the plinth forward. Example:
						// neighbour thickness 350 with depth 580 moves it from (16, 0) to (16,
						// 286).
						var neighbor = idmObject.Parent.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left);
						if (neighbor != null)
						{
							var plinthTypes = IDMGeometryBuilder.Instance.GetSupportedPlinthTypes(neighbor);
							if (plinthTypes.Contains(left ? IDMPlinthObject.PlinthSideTypes.Right : IDMPlinthObject.PlinthSideTypes.Left))
							{
								double neighborThickness = idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left ? neighbor.GetCarcaseThicknessRight() : neighbor.GetCarcaseThicknessRight();
								if (neighborThickness < depth)
								{
									pos += (neighborThickness - 48.0 - BoardThickness) * Vector2D.OrtY;
								}
							}
						}
					}
					connector.Location = new Point3D(pos, 0.0);
					// Rotation is in degrees, so side plinths face across the carcase in opposite
					// directions.
					connector.RotationZ = left ? 90 : -90;
					return connector;
				}

				// A default plinth runs along the front at depth - 48 - BoardThickness, for
				// example y 516 for depth 580. Any other side type keeps the connector at its
				// default location.
				if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Default)
				{
					connector.Location = new Point3D(0, depth - 48.0 - BoardThickness, 0);
				}
				return connector;
			}

			/// <summary>
			/// Gets ceiling filler connector.
			/// </summary>
			/// <param name="idmObject">IDM ceiling filler object.</param>
			/// <returns>Connector.</returns>
			public virtual AbstractConnector GetCeilingFillerConnector(IDMCeilingFiller idmObject)
			{
				// Only a BottomFront filler gets a computed position; every other location type
				// gets a default connector.
				if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.BottomFront)
				{

					var (t, b, b_v) = GetCarcaseSize(idmObject);
					double depth = t + b_v;
					double thicknessLeft = GetShapeParameter(idmObject, "t");
					if (t > thicknessLeft)
					{
						depth += thicknessLeft - BoardThickness;
					}

					var connector = new DefaultConnector();
					// Parent is read directly here, so a BottomFront filler must have one. A thick
					// horizontal-cabinet parent places the filler at the raw t depth, otherwise
					// one board behind the derived front.
					if (idmObject.Parent.TypeKeyClass == IDMTypeKeyClass.HorizontalCabinet &&
						thicknessLeft > 4.0 * BoardThickness)
					{
						connector.Location = new Point3D(0, thicknessLeft, 0);
					}
					else
					{
						connector.Location = new Point3D(0, depth - BoardThickness, 0);
					}
					return connector;
				}

				return new DefaultConnector();
			}
			#region Support functions
			/// <summary>
			/// Gets thicknes, visual part thickness and visual part shift for left side (assume that left and right sides are same).
			/// </summary>
			/// <param name="idmObject">IDM object.</param>
			/// <returns>Left side thickness (t), visual part thickness (t_v), shift of visual part (b_v).</returns>
			protected (double, double, double) GetVisualPartSize(IDMObject idmObject)
			{
				// Unlike GetCarcaseSize, the middle value is t_v rather than width, and both
				// visual values stay 0 unless the object is a plain base or wall cabinet.
				double t = GetShapeParameter(idmObject, "t");

				double t_v = 0.0;
				double b_v = 0.0;
				if (IsBaseOrWallCabinet(idmObject))
				{
					t_v = GetShapeParameter(idmObject, "t_v");
					b_v = GetShapeParameter(idmObject, "b_v");
				}
				return (t, t_v, b_v);

			}
			/// <summary>
			/// Gets size.
			/// </summary>
			/// <param name="idmObject">IDM object.</param>
			/// <returns>Thickness (t), width (b), shift of visual part (b_v).</returns>
			protected (double, double, double) GetCarcaseSize(IDMObject idmObject)
			{
				double b = GetShapeParameter(idmObject, "b");
				double t = GetShapeParameter(idmObject, "t");
				double b_v = 0.0;
				// Without a profile the raw t and b are returned with no visual shift.
				if (idmObject.BasicProfile == null)
				{
					return (t, b, b_v);
				}

				// && binds tighter than ||, so each parent test pairs with its own null check. The
				// set matches IsDivided, plus blind plinths with a front and worktop angles.
				if (idmObject.TypeKeyClass == IDMTypeKeyClass.HorizontalCabinet ||
					idmObject.Parent != null && idmObject.Parent.TypeKeyClass == IDMTypeKeyClass.HorizontalCabinet ||
					idmObject.TypeKeyClass == IDMTypeKeyClass.WakeShape ||
					idmObject.Parent != null && idmObject.Parent.TypeKeyClass == IDMTypeKeyClass.WakeShape ||
				   (idmObject.BaseType == IDMTypeKeys.BlindPlinth && idmObject.FrontAppearanceType != IDMFrontAppearanceTypes.Without_front) ||
				   (idmObject.BaseType == IDMTypeKeys.WorkTopAngle))
				{
					if (idmObject.BasicProfile.ShapeParameters.ContainsKey("t_v"))
					{
						double t_v = idmObject.BasicProfile.ShapeParameters["t_v"].Value;
						// A zero t_v means the row depth has not been set yet. It is computed once
						// and written back into the profile, so later calls reuse the stored value
						// instead of rescanning the room.
						if (t_v == 0.0)
						{
							double h = GetShapeParameter(idmObject, "h");
							t_v = GetRowDepth(idmObject, t, h);
							idmObject.BasicProfile.ShapeParameters["t_v"].Value = t_v;
						}
						double num = t;
						// Converts the row depth into a carcase depth measured from the object's
						// own back, for example t_v 555 and raw t 40 give 555 - 40 + 16 = 531.
						t = t_v - num + BoardThickness;
						b_v = 0.0;
					}
				}
				else if (idmObject.BasicProfile != null && idmObject.BasicProfile.ShapeParameters.ContainsKey("t_v"))
				{
					// For plain objects the third value carries the t_v parameter as the front
					// offset.
					b_v = GetShapeParameter(idmObject, "t_v");
				}

				return (t, b, b_v);

			}

			/// <summary>
			/// Adds virtual box geometry in front of the carcase.
			/// </summary>
			/// <param name="geomObject3D">Target group.</param>
			/// <param name="size2D_t_v">Visual part thickness.</param>
			/// <param name="size2D_depth">Box width.</param>
			/// <param name="size2D_h">Box height.</param>
			/// <param name="material_t">Box start.</param>
			protected void AddVirtualBox(Object3DGroup geomObject3D, double size2D_t_v, double size2D_depth, double size2D_h, double material_t = 0)
			{
				// Shorthand for a front-only box: the X offset is 0, so the general overload draws
				// a plain rectangle starting at material_t.
				AddVirtualBox(geomObject3D, new Vector2D(0.0, size2D_t_v), false, size2D_depth, 0.0, size2D_h, material_t);
			}
			protected void AddVirtualBox(Object3DGroup geomObject3D, Vector2D size2D_t_v, bool give_t_Right, double size2D_depth, double material_t_for_side, double size2D_h, double material2_t = 0)
			{
				// Nothing is added when neither offset is positive, and the group transform is
				// left untouched.
				if (size2D_t_v.X > 0.0 || size2D_t_v.Y > 0.0)
				{
					// This replaces any transform already on the target group. A right-side tab
					// keeps the group at X 0, because the tab is drawn past size2D_depth instead.
					geomObject3D.Transform = Matrix4D.BuildTranslation((give_t_Right ? 0.0 : size2D_t_v.X), size2D_t_v.Y, 0.0);
					geomObject3D.CompileTransform();
					Area area = null;
					if (size2D_t_v.X > 0.0)
					{
						if (size2D_t_v.Y > 0.0)
						{
							// The L-shaped outline is a front strip plus a side tab one side
							// thickness deep. Example: X 20, Y 30, depth 600, side 16, left tab
							// gives (0,0), (620,0), (620,30), (20,30), (20,46), (0,46). With a
							// right tab the strip is 46 deep at the right end, from x 600 to 620.
							GeneralPath generalPath = new GeneralPath();
							generalPath.MoveTo(Point2D.Zero);
							generalPath.LineTo(new Point2D(size2D_depth + size2D_t_v.X, 0.0));
							double y = size2D_t_v.Y + (give_t_Right ? material_t_for_side : 0.0);
							generalPath.LineTo(new Point2D(size2D_depth + size2D_t_v.X, y));
							double x = give_t_Right ? size2D_depth : size2D_t_v.X;
							generalPath.LineTo(new Point2D(x, y));
							y = ((!give_t_Right) ? (size2D_t_v.Y + material_t_for_side) : size2D_t_v.Y);
							generalPath.LineTo(x, y);
							generalPath.LineTo(0.0, y);
							generalPath.ClosePath();
							area = new Area(generalPath);
						}
						else
						{
							// With only a side offset the box is just the tab, placed at x 0 or
							// past the depth.
							area = new Area(new Rectangle2D(give_t_Right ? size2D_depth : 0.0, 0.0, size2D_t_v.X, material_t_for_side));
						}
					}
					else
					{
						area = new Area(new Rectangle2D(material2_t, 0.0, size2D_depth, size2D_t_v.Y));
					}

					// The outline is extruded to size2D_h with the shared virtual box material.
					Object3D item = GetGeometry(IDMMaterialBuilder.Instance.GetVirtualBoxMaterialData(), area, size2D_h);
					geomObject3D.Children.Add(item);
				}
			}

			/// <summary>
			/// Checks if IDM object is island.
			/// </summary>
			/// <param name="idmObject">IDM object.</param>
			/// <param name="height">Height in mm.</param>
			/// <returns>True if island.</returns>
			protected bool IsIsland(IDMObject idmObject, double height)
			{
				// Horizontal cabinets and worktop angles are always islands. Of the remaining
				// objects, only blind plinths with a front and wake shapes can be, and only when
				// they carry a cooker or inductor or are taller than 1200 mm.
				if (idmObject.TypeKeyClass == IDMTypeKeyClass.HorizontalCabinet)
				{
					return true;
				}
				if (idmObject.BaseType == IDMTypeKeys.WorkTopAngle)
				{
					return true;
				}
				if (idmObject.BaseType == IDMTypeKeys.BlindPlinth && idmObject.FrontAppearanceType == IDMFrontAppearanceTypes.Without_front)
				{
					return false;
				}
				if (idmObject.BaseType != IDMTypeKeys.BlindPlinth && idmObject.TypeKeyClass != IDMTypeKeyClass.WakeShape)
				{
					return false;
				}
				if (idmObject.HasEquipment(IDMEquipmentTypes.Inductor))
				{
					return true;
				}
				if (idmObject.HasEquipment(IDMEquipmentTypes.Cooker))
				{
					return true;
				}
				if (height > BaseCabinetWorktopMaxHeight)
				{
					return true;
				}
				return false;
			}
			/// <summary>
			/// Gets if plinth is supported.
			/// </summary>
			/// <param name="idmObject">Idm object.</param>
			/// <returns>True if supported.</returns>
			public virtual bool IsPlinthSupported(IDMObject idmObject)
			{
				if (idmObject == null)
					return false;

				// The island test runs first, so an island wake shape is supported even though
				// wake shapes are excluded below. Non-island horizontal cabinets are still
				// accepted by the next check.
				if (IsIsland(idmObject, GetShapeParameter(idmObject, "h")))
					return true;
				if (idmObject.TypeKeyClass == IDMTypeKeyClass.HorizontalCabinet)
					return true;
				if (idmObject.TypeKeyClass == IDMTypeKeyClass.WakeShape)
					return false;
				if (idmObject.TypeKeyClass == IDMTypeKeyClass.Extension)
					return false;
				if (idmObject.TypeKeyClass == IDMTypeKeyClass.Termotape)
					return false;
				if (idmObject.TypeKeyClass == IDMTypeKeyClass.VerticalCabinet)
					return false;

				// Remaining objects thinner than MinCabinetSize get no plinth.
				if (GetShapeParameter(idmObject, "t") < MinCabinetSize)
					return false;
				return true;
			}
			/// <summary>
			/// Gets connector for sink.
			/// </summary>
			/// <param name="idmSinkObject">IDM sink object.</param>
			/// <param name="idmWorktop">IDM worktop object.</param>
			/// <returns>Connector.</returns>
			public virtual AbstractConnector GetSinkConnector(IDMSinkObject idmSinkObject, IDMObject idmWorktop = null)
			{
				IDMObject parent = idmSinkObject.Parent;
				// A sink without a parent cabinet has nothing to centre in and gets a default
				// connector.
				if (parent == null)
				{
					return new DefaultConnector();
				}

				var (t, b, b_v) = GetCarcaseSize(parent);
				double shiftX = GetShapeParameter(parent, "b_v", 0.0);

				// The sink is centred in the parent's width and derived depth, and shiftX (b_v,
				// default 0) is added afterwards.
				double x = b / 2.0 - idmSinkObject.BoundingBox.SizeX / 2.0;
				double y = t / 2.0 - idmSinkObject.BoundingBox.SizeY / 2.0;
				double minFrontDistance = 60.0;
				// If centring leaves less than 14 mm in front (y + 46 < 60), the sink is pushed
				// back to t + b_v - sizeY - 16. Example: t 560 and sink depth 540 give centred y
				// 10, then 4 + b_v. Sink depth 500 gives y 30, which only gets b_v added.
				if (y + 45.0 + 1.0 < minFrontDistance)
				{
					y = t + b_v + 45.0 - minFrontDistance - idmSinkObject.BoundingBox.SizeY - 1.0;
				}
				else
				{
					y += b_v;
				}

				// Height comes from the sink's default mounting height, and the sink's own
				// Location is added as an extra offset.
				Point3D location = new Point3D(x + shiftX, y, idmSinkObject.GetDefaultMountingHeight());
				location += new Vector3D(idmSinkObject.Location);
				DefaultConnector connector = new DefaultConnector();
				connector.Location = location;
				return connector;
			}

			protected Area GetSinkCutout(IDMSinkObject sinkObject, IDMObject worktop, AbstractConnector connector = null)
			{
				if (sinkObject == null)
				{
					return null;
				}
				// A connector passed in is used as given; otherwise the default sink placement is
				// computed.
				var connectorMatrix = connector ?? GetSinkConnector(sinkObject, worktop);
				if (connectorMatrix == null)
				{
					return null;
				}

				Object3D geometry = sinkObject.BuildGeometry(withTransformableParts: false);
				if (geometry == null)
				{
					return null;
				}
				BoundingBox boundingBox = sinkObject.BoundingBox;
				// The sink is sliced 10 mm below its top, and the outer rings of that slice form
				// the cutout outline.
				Plane plane = new Plane(new Point3D(0.0, 0.0, boundingBox.MaxZ - 10.0), Vector3D.OrtX, Vector3D.OrtY);
				Area area = new Area();
				foreach (Ring ring in Priteza.Geom2D.Shapes.Tools.RingTools.GetOutterRings(geometry.BuildIntersection(plane)))
				{
					area.Add(Priteza.Geom2D.Shapes.Tools.RingTools.RingToArea(ring));
				}

				// Rotation (RotationZ in degrees, converted to radians) is applied before
				// translation, so the outline turns about the sink's local origin and is then
				// moved to the connector location.
				area = AffineTransform.GetRotateInstance(connectorMatrix.RotationZ * System.Math.PI / 180.0).CreateTransformedArea(area);
				area = AffineTransform.GetTranslateInstance(connectorMatrix.Location.X, connectorMatrix.Location.Y).CreateTransformedArea(area);
				return area;
			}

			protected void BuildWorktopWithSink(bool alignTexture, IDMWorktopObject worktop, IDMSinkObject sinkObject, AbstractConnector connector, GeneralPath path, Object3DGroup group, double height)
			{
				Area area = GetSinkCutout(sinkObject, worktop, connector);
				IDMMaterialData worktopMaterialData = IDMMaterialBuilder.Instance.GetWorktopMaterialData(worktop);
				double num = GetWorktopOffset(worktop, worktopMaterialData, alignTexture);
				// With no path no worktop geometry is added. Without a cutout the plain path area
				// is extruded.
				if (path != null)
				{
					Area area2 = new Area(path);
					if (area != null)
					{
						area2 = RemoveHandleAdjustFeature(new Area(path), area, worktop);
					}
					// The offset is stored on the material data, and half its negation is passed
					// as the texture shift, for example an offset of 100 shifts the texture by
					// -50.
					worktopMaterialData.TextureOffset = num;
					Object3D item = GetGeometry(worktopMaterialData.Material, area2, height, worktopMaterialData.TextureAllignment, worktopMaterialData.TextureHeight, worktopMaterialData.TextureWidth, (0.0 - worktopMaterialData.TextureOffset) / 2.0);
					group.Children.Add(item);
				}
			}

			protected void ExtrudeWorktopWithSink(IDMSinkObject sinkObject, IDMWorktopObject worktop, GeneralPath path, AbstractConnector connector, double height, Object3DGroup group)
			{
				IDMMaterialData worktopMaterialData = IDMMaterialBuilder.Instance.GetWorktopMaterialData(worktop);
				Area area = new Area(path);
				Area area2 = GetSinkCutout(sinkObject, worktop, connector);
				if (area2 != null)
				{
					area = RemoveHandleAdjustFeature(area, area2, worktop);
				}
				// The texture offset is set from the parent only when there is one; otherwise
				// whatever TextureOffset the material data already holds is used.
				if (worktop.Parent != null)
				{
					SetWorktopOffset(worktop.Parent, worktopMaterialData, worktop);
				}
				// The outline is extruded with capped ends and auto-mapped with the same
				// half-negated offset as in BuildWorktopWithSink.
				IndexedFaceSet geometry = Priteza.Geom3D.Objects3d.BaseTool3D.ExtrudeWithCaps(area, height);
				Priteza.Geom3D.GeometryBuilder.ApplyAutoMappingIfNeeded(geometry, (0.0 - worktopMaterialData.TextureOffset) / 2.0, worktopMaterialData.TextureAllignment, worktopMaterialData.TextureHeight, worktopMaterialData.TextureWidth);
				MaterialObejct3D item = new MaterialObejct3D(worktopMaterialData.Material, geometry);
				group.Children.Add(item);
			}
			#endregion
		}
}
