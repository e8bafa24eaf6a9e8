using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework;
using Priteza.Framework.XmlSerializers;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using GalmeRel;
using Priteza.Utils;

namespace CommonClasses
{
	internal class KitchenTemplateExporter
	{
		private const string DefaultBrandName = "PRITEZA DEFAULT";

		internal static KitchenTemplateXMLData CreateKitchenTemplateData()
		{
			Room room = Get.CurRoom;
			if (room == null)
			{
				return null;
			}
			List<KitchenTemplateObjectProperties> list = new List<KitchenTemplateObjectProperties>();
			List<KitchenTemplateObjectProperties> list2 = new List<KitchenTemplateObjectProperties>();
			List<RoomObject> list3 = new List<RoomObject>();
			List<KitchenTemplateObjectProperties> list4 = new List<KitchenTemplateObjectProperties>();
			List<ValueTuple<IDMObject, string>> list5 = new List<ValueTuple<IDMObject, string>>();
			int num = 1;
			bool flag = false;
			bool flag2 = false;
			Dictionary<string, int> dictionary = new Dictionary<string, int>();
			Point2DCollection point2DCollection = new Point2DCollection();
			foreach (RoomObject roomObject in room.RoomObjects)
			{
				IDMObjectData idmobjectData = (roomObject.SanitaryObject != null) ? roomObject.SanitaryObject.GetIDMObjectData() : null;
				if (idmobjectData != null)
				{
					IDMObject idmobject = idmobjectData.IDMObject;
					if (idmobject.BaseType == IDMTypeKeys.TallCabinet)
					{
						// Tall units go into both the base and wall lists so that each run can end
						// against them. Their brand is still counted only once.
						KitchenTemplateObjectProperties kitchenTemplateObjectProperties = KitchenTemplateExporter.CreateCabinetProperties(roomObject, num++);
						list.Add(kitchenTemplateObjectProperties);
						list2.Add(kitchenTemplateObjectProperties);
						point2DCollection.Add(kitchenTemplateObjectProperties.Segment.P1);
						point2DCollection.Add(kitchenTemplateObjectProperties.Segment.P2);
						string brandID = roomObject.SanitaryObject.BrandID;
						if (dictionary.ContainsKey(brandID))
						{
							Dictionary<string, int> dictionary2 = dictionary;
							string key = brandID;
							int num2 = dictionary2[key];
							dictionary2[key] = num2 + 1;
						}
						else
						{
							dictionary.Add(brandID, 1);
						}
					}
					else if (KitchenTemplateExporter.IsBaseCabinet(idmobject))
					{
						flag2 = true;
						KitchenTemplateObjectProperties kitchenTemplateObjectProperties2 = KitchenTemplateExporter.CreateCabinetProperties(roomObject, num++);
						list.Add(kitchenTemplateObjectProperties2);
						point2DCollection.Add(kitchenTemplateObjectProperties2.Segment.P1);
						point2DCollection.Add(kitchenTemplateObjectProperties2.Segment.P2);
						string brandID2 = roomObject.SanitaryObject.BrandID;
						if (dictionary.ContainsKey(brandID2))
						{
							Dictionary<string, int> dictionary3 = dictionary;
							string key2 = brandID2;
							int num2 = dictionary3[key2];
							dictionary3[key2] = num2 + 1;
						}
						else
						{
							dictionary.Add(brandID2, 1);
						}
					}
					else if (KitchenTemplateExporter.IsWallCabinet(idmobject))
					{
						flag = true;
						KitchenTemplateObjectProperties kitchenTemplateObjectProperties3 = KitchenTemplateExporter.CreateCabinetProperties(roomObject, num++);
						list2.Add(kitchenTemplateObjectProperties3);
						point2DCollection.Add(kitchenTemplateObjectProperties3.Segment.P1);
						point2DCollection.Add(kitchenTemplateObjectProperties3.Segment.P2);
						string brandID3 = roomObject.SanitaryObject.BrandID;
						if (dictionary.ContainsKey(brandID3))
						{
							Dictionary<string, int> dictionary4 = dictionary;
							string key3 = brandID3;
							int num2 = dictionary4[key3];
							dictionary4[key3] = num2 + 1;
						}
						else
						{
							dictionary.Add(brandID3, 1);
						}
					}
					else if (KitchenTemplateExporter.IsEquipment(idmobject))
					{
						string text = roomObject.SanitaryObject.BrandID;
						// The default brand is matched case-insensitively by name, and its fixed
						// name replaces the brand ID.
						if (roomObject.SanitaryObject.BrandName.ToUpperInvariant() == DefaultBrandName)
						{
							text = DefaultBrandName;
						}
						list5.Add(new ValueTuple<IDMObject, string>(idmobject, text));
					}
					else if (KitchenTemplateExporter.IsPanel(idmobject))
					{
						list3.Add(roomObject);
					}
				}
			}
			// With wall cabinets but no base cabinets, the base list would hold only tall units.
			// It is emptied so those tall units appear only among the wall runs.
			if (!flag2 && flag)
			{
				list.Clear();
			}
			// Without wall cabinets, the wall list can hold only tall units, and they are already
			// among the base runs.
			if (!flag)
			{
				list2.Clear();
			}
			// The reference point comes from every collected endpoint, including those of lists
			// cleared above. The layout therefore keeps the same origin whichever lists survive.
			double minX = point2DCollection.GetMinX();
			double minY = point2DCollection.GetMinY();
			Point2D localReferencePoint = new Point2D(minX, minY);
			List<List<KitchenTemplateObjectProperties>> list6 = KitchenTemplateExporter.GroupCabinets(list);
			List<List<KitchenTemplateObjectProperties>> list7 = KitchenTemplateExporter.GroupCabinets(list2);
			KitchenTemplateExporter.MoveToReferencePoint(list6, localReferencePoint, true);
			// Wall groups shift tall units only when there are no base groups. Otherwise the
			// shared tall units were already moved with the base groups.
			KitchenTemplateExporter.MoveToReferencePoint(list7, localReferencePoint, list6.Count == 0);
			// Panels are built after the cabinets have been moved. Each panel segment is shifted
			// by the same reference point, while matching still uses the cabinets' global
			// connector locations.
			foreach (RoomObject roomObject2 in list3)
			{
				list4.Add(KitchenTemplateExporter.CreatePanelProperties(roomObject2, list, list2, localReferencePoint));
			}
			// The most counted brand wins. Because the comparison is strict, on a tie the first
			// brand reached while enumerating keeps it. With no cabinets the brand stays an empty
			// string.
			int num3 = 0;
			string text2 = string.Empty;
			foreach (KeyValuePair<string, int> keyValuePair in dictionary)
			{
				if (keyValuePair.Value > num3)
				{
					text2 = keyValuePair.Key;
					num3 = keyValuePair.Value;
				}
			}
			return new KitchenTemplateXMLData(text2)
			{
				BaseCabinets = list6,
				WallCabinets = list7,
				EquipmentIDM = list5,
				Panels = list4
			};
		}

		private static void MoveToReferencePoint(List<List<KitchenTemplateObjectProperties>> _WallCabinetsStructureList, Point2D refPoint, bool includeBorders)
		{
			// Tall units sit in both the base and wall lists as the same object, so they are
			// shifted only when includeBorders is true. This keeps them from being moved twice.
			Vector2D vector2D = -new Vector2D(refPoint.X, refPoint.Y);
			foreach (List<KitchenTemplateObjectProperties> list in _WallCabinetsStructureList)
			{
				foreach (KitchenTemplateObjectProperties kitchenTemplateObjectProperties in list)
				{
					// Every other cabinet is always shifted. For example, with reference point
					// (1200, 300), a start of (1500, 300) becomes (300, 0).
					if (kitchenTemplateObjectProperties.IdmObject.BaseType != IDMTypeKeys.TallCabinet || includeBorders)
					{
						kitchenTemplateObjectProperties.Segment.P1 += vector2D;
						kitchenTemplateObjectProperties.Segment.P2 += vector2D;
						if (kitchenTemplateObjectProperties.Line != null)
						{
							kitchenTemplateObjectProperties.Line.P1 += vector2D;
							kitchenTemplateObjectProperties.Line.P2 += vector2D;
						}
					}
				}
			}
		}

		private static bool IsBaseCabinet(IDMObject idmObj)
		{
			IDMTypeKeys baseType = idmObj.BaseType;
			// Tall units pass here too, but the caller tests for them first.
			if (baseType == IDMTypeKeys.BaseCabinet || baseType == IDMTypeKeys.TallCabinet)
			{
				return true;
			}
			// Accessories count as base cabinets only when they are base fillers or base end
			// panels.
			if (baseType == IDMTypeKeys.GeneralAccesories)
			{
				if (idmObj.EquipmentTypes.Contains(IDMEquipmentTypes.BaseFiller))
				{
					return true;
				}
				return idmObj.EquipmentTypes.Contains(IDMEquipmentTypes.BaseEndPanel);
			}
			return false;
		}

		private static bool IsPanel(IDMObject idmObj)
		{
			return idmObj.BaseType == IDMTypeKeys.GeneralAccesories && idmObj.OrderNumber.ToUpperInvariant() == "FVQ";
		}

		private static bool IsWallCabinet(IDMObject idmObj)
		{
			IDMTypeKeys baseType = idmObj.BaseType;
			return baseType == IDMTypeKeys.WallCabinet || baseType == IDMTypeKeys.WorktopTopCabinet;
		}

		private static bool IsEquipment(IDMObject idmObj)
		{
			if (idmObj == null)
			{
				return false;
			}
			// Proxies count as equipment by base type: hob, oven or extractor. Other objects count
			// when they carry the appliance equipment type.
			if (!(idmObj is IDMEquipmentProxy))
			{
				return idmObj.HasEquipment(IDMEquipmentTypes.Appliance);
			}
			return idmObj.BaseType == IDMTypeKeys.GasAppliance || (idmObj.BaseType == IDMTypeKeys.ElectricalAppliance || idmObj.BaseType == IDMTypeKeys.Chimney);
		}

		/// <summary>
		/// The cabinet's front line runs from its connector to its width along local X. When a wall
		/// face lies within 400 units of the start, both ends are projected onto that wall, and the
		/// wall segment becomes the cabinet's Line. Otherwise Line stays null.
		/// </summary>
		private static KitchenTemplateObjectProperties CreateCabinetProperties(RoomObject ro, int id)
		{
			double num = 400.0;
			Point2D ptStart = ro.GlobalConnector.Location.ToPointXY();
			Point2D ptEnd = ro.GetMatrix2D().Transform(new Point2D(ro.Width, 0.0));
			FaceConnector faceConnector = ro.Connector as FaceConnector;
			Segment2D segment2D = null;
			if (faceConnector != null && faceConnector.Face != null && !double.IsNaN(faceConnector.Face.Length))
			{
				Segment2D wallPoints = new Segment2D(faceConnector.Face.GlobalStartPoint, faceConnector.Face.GlobalEndPoint);
				Point2D point2D = wallPoints.Project(ptStart);
				// A cabinet turned less than 1 degree, if that is the unit, on its face is snapped
				// to that face. A turned cabinet looks for a wall running its way instead.
				if (Math.Abs(faceConnector.RotationZ) < 1.0)
				{
					if (point2D.Distance(ptStart) < num)
					{
						ptStart = point2D;
						ptEnd = wallPoints.Project(ptEnd);
						segment2D = wallPoints;
					}
				}
				else
				{
					Vector2D vector2D = new Vector2D(ptStart, ptEnd);
					vector2D.Normalize();
					foreach (ConstructionFace constructionFace in ro.Room.WallFaces)
					{
						Vector2D globalDirection = constructionFace.GlobalDirection;
						// Only walls pointing the same way are accepted (unit dot product within
						// 0.01 of 1). Opposite-facing walls give about -1 and are skipped. The
						// first wall within range wins.
						if (Math.Abs(vector2D * globalDirection - 1.0) < 0.01)
						{
							Segment2D segment2D2 = new Segment2D(constructionFace.GlobalStartPoint, constructionFace.GlobalEndPoint);
							Point2D point2D2 = segment2D2.Project(ptStart);
							if (point2D2.Distance(ptStart) < num)
							{
								ptStart = point2D2;
								ptEnd = segment2D2.Project(ptEnd);
								segment2D = segment2D2;
								break;
							}
						}
					}
				}
			}
			return new KitchenTemplateObjectProperties(ro, id, new Segment2D(ptStart, ptEnd), segment2D, null);
		}

		/// <summary>
		/// Finds the base cabinet a panel belongs to. Id 0 means none was found.
		/// </summary>
		private static KitchenTemplateObjectProperties CreatePanelProperties(RoomObject ro, List<KitchenTemplateObjectProperties> _BaseCabsProps, List<KitchenTemplateObjectProperties> _WallCabsProps, Point2D refPoint)
		{
			Vector2D vector2D = -new Vector2D(refPoint.X, refPoint.Y);
			AffineTransform matrix2D = ro.GetMatrix2D();
			Point2D point2D = ro.GlobalConnector.Location.ToPointXY();
			Point2D point2D2 = matrix2D.Transform(new Point2D(0.0, ro.Thickness));
			Point2D point2D3 = matrix2D.Transform(new Point2D(ro.Width, 0.0));
			Point2D point2D4 = matrix2D.Transform(new Point2D(ro.Width, ro.Thickness));
			double z = ro.GlobalConnector.Location.Z;
			int id = 0;
			Segment2D segment2D = new Segment2D(point2D + vector2D, point2D3 + vector2D);
			foreach (KitchenTemplateObjectProperties kitchenTemplateObjectProperties in _BaseCabsProps)
			{
				// First try: the panel's back-left corner (0, Thickness) lies within 3 units of a
				// cabinet's connector, with heights no more than 200 apart.
				if (point2D2.Equals(kitchenTemplateObjectProperties.RoomObject.GlobalConnector.Location.ToPointXY(), 3.0) && !(Math.Abs(z - kitchenTemplateObjectProperties.RoomObject.GlobalConnector.Location.Z) > 200.0))
				{
					id = kitchenTemplateObjectProperties.ID;
					break;
				}
			}
			if (id == 0)
			{
				foreach (KitchenTemplateObjectProperties kitchenTemplateObjectProperties2 in _BaseCabsProps)
				{
					// Second try: the back-right corner matches instead, and the panel must stand
					// at right angles to the cabinet (|dot| < 0.001). Both segments are already
					// translated, which leaves their directions unchanged.
					if (point2D4.Equals(kitchenTemplateObjectProperties2.RoomObject.GlobalConnector.Location.ToPointXY(), 3.0) && !(Math.Abs(z - kitchenTemplateObjectProperties2.RoomObject.GlobalConnector.Location.Z) > 200.0) && Math.Abs(segment2D.Vector * kitchenTemplateObjectProperties2.Segment.Vector) < 0.001)
					{
						id = kitchenTemplateObjectProperties2.ID;
						break;
					}
				}
			}
			return new KitchenTemplateObjectProperties(ro, id, segment2D, null, null)
			{
				Height = ro.Height
			};
		}

		/// <summary>
		/// Builds runs of touching cabinets. From each cabinet not yet used, it walks backwards,
		/// putting each neighbour at the front, then forwards, appending. The result lists each run
		/// in order along the wall. Only neighbours are added to the used list, and reaching the
		/// start cabinet ends a walk around a closed ring.
		/// </summary>
		private static List<List<KitchenTemplateObjectProperties>> GroupCabinets(List<KitchenTemplateObjectProperties> _CabsProps)
		{
			List<RoomObject> list = new List<RoomObject>();
			List<List<KitchenTemplateObjectProperties>> list2 = new List<List<KitchenTemplateObjectProperties>>();
			foreach (KitchenTemplateObjectProperties kitchenTemplateObjectProperties in _CabsProps)
			{
				bool flag = !list.Contains(kitchenTemplateObjectProperties.RoomObject);
				if (flag)
				{
					List<KitchenTemplateObjectProperties> list3 = new List<KitchenTemplateObjectProperties>();
					list3.Add(kitchenTemplateObjectProperties);
					KitchenTemplateObjectProperties kitchenTemplateObjectProperties2 = kitchenTemplateObjectProperties;
					do
					{
						KitchenTemplateObjectProperties cabProps = KitchenTemplateExporter.FindNeighbour(kitchenTemplateObjectProperties2, _CabsProps, list, true);
						bool flag2 = cabProps != null && !list.Contains(cabProps.RoomObject);
						if (flag2)
						{
							list3.Insert(0, cabProps);
							list.Add(cabProps.RoomObject);
							kitchenTemplateObjectProperties2 = cabProps;
						}
						else
						{
							kitchenTemplateObjectProperties2 = null;
						}
					}
					while (kitchenTemplateObjectProperties2 != null && kitchenTemplateObjectProperties2 != kitchenTemplateObjectProperties);
					kitchenTemplateObjectProperties2 = kitchenTemplateObjectProperties;
					do
					{
						KitchenTemplateObjectProperties cabProps2 = KitchenTemplateExporter.FindNeighbour(kitchenTemplateObjectProperties2, _CabsProps, list, false);
						bool flag3 = cabProps2 != null && !list.Contains(cabProps2.RoomObject);
						if (flag3)
						{
							list3.Add(cabProps2);
							list.Add(cabProps2.RoomObject);
							kitchenTemplateObjectProperties2 = cabProps2;
						}
						else
						{
							kitchenTemplateObjectProperties2 = null;
						}
					}
					while (kitchenTemplateObjectProperties2 != null && kitchenTemplateObjectProperties2 != kitchenTemplateObjectProperties);
					list2.Add(list3);
				}
			}
			return KitchenTemplateExporter.SortGroupsByWall(list2);
		}

		/// <summary>
		/// Runs on the same wall line (both ends within 1 unit) are put together and ordered by X.
		/// Runs with no wall line go to the end.
		/// </summary>
		private static List<List<KitchenTemplateObjectProperties>> SortGroupsByWall(List<List<KitchenTemplateObjectProperties>> cabsProps)
		{
			Dictionary<Segment2D, List<List<KitchenTemplateObjectProperties>>> dictionary = new Dictionary<Segment2D, List<List<KitchenTemplateObjectProperties>>>();
			List<List<KitchenTemplateObjectProperties>> list = new List<List<KitchenTemplateObjectProperties>>();
			foreach (List<KitchenTemplateObjectProperties> list2 in cabsProps)
			{
				Segment2D segment2D = KitchenTemplateExporter.GetGroupLine(list2);
				bool flag = segment2D == null;
				if (flag)
				{
					list.Add(list2);
				}
				else
				{
					bool flag2 = true;
					foreach (KeyValuePair<Segment2D, List<List<KitchenTemplateObjectProperties>>> keyValuePair in dictionary)
					{
						bool flag3 = !segment2D.P1.Equals(keyValuePair.Key.P1, 1.0);
						if (!flag3)
						{
							bool flag4 = !segment2D.P2.Equals(keyValuePair.Key.P2, 1.0);
							if (!flag4)
							{
								flag2 = false;
								keyValuePair.Value.Add(list2);
								break;
							}
						}
					}
					bool flag5 = flag2;
					if (flag5)
					{
						dictionary.Add(segment2D, new List<List<KitchenTemplateObjectProperties>>
						{
							list2
						});
					}
				}
			}
			foreach (KeyValuePair<Segment2D, List<List<KitchenTemplateObjectProperties>>> keyValuePair2 in dictionary)
			{
				KitchenTemplateExporter.SortGroupsByX(keyValuePair2.Value);
			}
			List<List<KitchenTemplateObjectProperties>> list3 = new List<List<KitchenTemplateObjectProperties>>();
			List<Segment2D> list4 = new List<Segment2D>();
			list4.AddRange(dictionary.Keys);
			List<Segment2D> list5 = new List<Segment2D>();
			// Wall lines are chained into one sequence. Earlier walls are those whose end meets
			// this wall's start, or that lie on its line before its start. Later walls are found
			// the same way past its end. The counter stops the walk after as many steps as there
			// are walls, so a closed loop of walls cannot run forever.
			foreach (Segment2D segment2D2 in list4)
			{
				bool flag6 = list5.Contains(segment2D2);
				if (!flag6)
				{
					list5.Add(segment2D2);
					List<List<KitchenTemplateObjectProperties>> list6 = new List<List<KitchenTemplateObjectProperties>>();
					list6.AddRange(dictionary[segment2D2]);
					Segment2D segment2D3 = segment2D2;
					int num = 0;
					do
					{
						Segment2D segment2D4 = KitchenTemplateExporter.FindPreviousLine(segment2D3, list4);
						// Returning to the starting wall means the loop is closed, so that wall is
						// not added twice.
						bool flag7 = segment2D4 != null && !ReferenceEquals(segment2D4, segment2D2);
						if (flag7)
						{
							list6.InsertRange(0, dictionary[segment2D4]);
							list5.Add(segment2D4);
						}
						segment2D3 = segment2D4;
						num++;
					}
					while (segment2D3 != null && !ReferenceEquals(segment2D3, segment2D2) && num < dictionary.Count);
					segment2D3 = segment2D2;
					num = 0;
					do
					{
						Segment2D segment2D5 = KitchenTemplateExporter.FindNextLine(segment2D3, list4);
						bool flag8 = segment2D5 != null && !ReferenceEquals(segment2D5, segment2D2);
						if (flag8)
						{
							list6.AddRange(dictionary[segment2D5]);
							list5.Add(segment2D5);
						}
						segment2D3 = segment2D5;
						num++;
					}
					while (segment2D3 != null && !ReferenceEquals(segment2D3, segment2D2) && num < dictionary.Count);
					list3.AddRange(list6);
				}
			}
			list3.AddRange(list);
			return list3;
		}

		private static Segment2D GetGroupLine(List<KitchenTemplateObjectProperties> cabsProps)
		{
			foreach (KitchenTemplateObjectProperties kitchenTemplateObjectProperties in cabsProps)
			{
				bool flag = kitchenTemplateObjectProperties.Line != null;
				if (flag)
				{
					return kitchenTemplateObjectProperties.Line;
				}
			}
			return null;
		}

		/// <summary>
		/// Gives every cabinet a Line. Consecutive cabinets facing the same way (dot within 0.01 of
		/// 1) share one line from the first start to the latest end, and a change of direction
		/// starts a new line. Cabinets that already have a Line break the chain.
		/// </summary>
		private static void BuildLines(List<KitchenTemplateObjectProperties> cabsProps)
		{
			bool flag = cabsProps == null || cabsProps.Count == 0;
			if (!flag)
			{
				int num = -1;
				bool flag2 = cabsProps[0].Line == null;
				if (flag2)
				{
					cabsProps[0].Line = new Segment2D(cabsProps[0].Segment);
					num = 0;
				}
				for (int i = 1; i < cabsProps.Count; i++)
				{
					bool flag3 = cabsProps[i].Line != null;
					if (flag3)
					{
						num = -1;
					}
					else
					{
						bool flag4 = Math.Abs(cabsProps[i].Direction * cabsProps[i - 1].Direction - 1.0) < 0.01;
						if (flag4)
						{
							Point2D p = (num < 0) ? cabsProps[i].Segment.P1 : cabsProps[num].Segment.P1;
							cabsProps[i].Line = new Segment2D(p, cabsProps[i].Segment.P2);
							bool flag5 = num >= 0;
							if (flag5)
							{
								for (int j = num; j < i; j++)
								{
									// Extends every earlier line in the current chain so they all
									// end at this cabinet's end.
									cabsProps[j].Line.P2 = cabsProps[i].Segment.P2;
								}
							}
							else
							{
								num = i;
							}
						}
						else
						{
							num = i;
							cabsProps[i].Line = new Segment2D(cabsProps[i].Segment);
						}
					}
				}
			}
		}

		/// <summary>
		/// Finds the cabinet whose far end meets this one's near end within 25 units, moving
		/// towards P1 when prev is true and towards P2 otherwise. Cabinets already in a run are
		/// skipped.
		/// </summary>
		private static KitchenTemplateObjectProperties FindNeighbour(KitchenTemplateObjectProperties cabProps, List<KitchenTemplateObjectProperties> cabsPropList, List<RoomObject> skipROList, bool prev)
		{
			double dist_ = 25.0;
			bool corner = KitchenTemplateExporter.IsCornerCabinet(cabProps.IdmObject);
			Point2D point2D = prev ? cabProps.Segment.P1 : cabProps.Segment.P2;
			bool flag = corner;
			if (flag)
			{
				bool flag2 = KitchenTemplateExporter.IsRightHanded(cabProps.IdmObject);
				// On the blind side of a corner cabinet the joint lies one cabinet depth behind
				// the front line. The search point is therefore moved back by Thickness against
				// the normal.
				bool flag3 = prev && !flag2 || (!prev && flag2);
				if (flag3)
				{
					Vector2D vector2D = -cabProps.Segment.Normal;
					point2D += cabProps.RoomObject.Thickness * vector2D;
				}
			}
			foreach (KitchenTemplateObjectProperties kitchenTemplateObjectProperties in cabsPropList)
			{
				bool flag4 = kitchenTemplateObjectProperties == cabProps || skipROList.Contains(kitchenTemplateObjectProperties.RoomObject);
				if (!flag4)
				{
					if (prev)
					{
						bool flag5 = kitchenTemplateObjectProperties.Segment.P2.Equals(point2D, dist_);
						if (flag5)
						{
							return kitchenTemplateObjectProperties;
						}
						// For a candidate that is a right-handed corner, its end point is also
						// tried one depth back. The forward search does the same for left-handed
						// corners.
						bool flag6 = !KitchenTemplateExporter.IsCornerCabinet(kitchenTemplateObjectProperties.IdmObject);
						if (!flag6)
						{
							bool flag7 = !KitchenTemplateExporter.IsRightHanded(kitchenTemplateObjectProperties.IdmObject);
							if (!flag7)
							{
								bool flag8 = (kitchenTemplateObjectProperties.Segment.P2 - kitchenTemplateObjectProperties.RoomObject.Thickness * kitchenTemplateObjectProperties.Segment.Normal).Equals(point2D, dist_);
								if (flag8)
								{
									return kitchenTemplateObjectProperties;
								}
							}
						}
					}
					else
					{
						bool flag9 = !kitchenTemplateObjectProperties.Segment.P1.Equals(point2D, dist_);
						if (!flag9)
						{
							return kitchenTemplateObjectProperties;
						}
						bool flag10 = !KitchenTemplateExporter.IsCornerCabinet(kitchenTemplateObjectProperties.IdmObject) || KitchenTemplateExporter.IsRightHanded(kitchenTemplateObjectProperties.IdmObject);
						if (!flag10)
						{
							bool flag11 = !(kitchenTemplateObjectProperties.Segment.P1 - kitchenTemplateObjectProperties.RoomObject.Thickness * kitchenTemplateObjectProperties.Segment.Normal).Equals(point2D, dist_);
							if (!flag11)
							{
								return kitchenTemplateObjectProperties;
							}
						}
					}
				}
			}
			return null;
		}

		private static void SortGroupsByX(List<List<KitchenTemplateObjectProperties>> CabsProps)
		{
			// Runs are ordered by the X of their first cabinet's start. Every run holds at least
			// its starting cabinet, so index 0 exists.
			CabsProps.Sort((List<KitchenTemplateObjectProperties> grp1, List<KitchenTemplateObjectProperties> grp2) => grp1[0].Segment.P1.X.CompareTo(grp2[0].Segment.P1.X));
		}

		private static Segment2D FindPreviousLine(Segment2D seg, List<Segment2D> cupboardPoints)
		{
			Point2D p = seg.P1;
			Segment2D wallLine = new Segment2D(seg.P1, seg.P2);
			foreach (Segment2D segment2D in cupboardPoints)
			{
				bool flag = ReferenceEquals(segment2D, seg);
				if (!flag)
				{
					bool flag2 = segment2D.P2.Equals(p, 1.0);
					if (flag2)
					{
						return segment2D;
					}
					Point2D x = wallLine.Project(segment2D.P2);
					bool flag3 = x.Distance(segment2D.P2) < 1.0 && new Vector2D(p, x) * new Vector2D(p, seg.P2) < 0.0;
					if (flag3)
					{
						return segment2D;
					}
				}
			}
			return null;
		}

		private static Segment2D FindNextLine(Segment2D seg, List<Segment2D> cupboardPoints)
		{
			Point2D p = seg.P2;
			Segment2D wallLine = new Segment2D(seg.P1, seg.P2);
			foreach (Segment2D segment2D in cupboardPoints)
			{
				bool flag = ReferenceEquals(segment2D, seg);
				if (!flag)
				{
					bool flag2 = segment2D.P1.Equals(p, 1.0);
					if (flag2)
					{
						return segment2D;
					}
					Point2D x = wallLine.Project(segment2D.P1);
					bool flag3 = x.Distance(segment2D.P1) < 1.0 && new Vector2D(p, x) * new Vector2D(seg.P1, seg.P2) > 0.0;
					if (flag3)
					{
						return segment2D;
					}
				}
			}
			return null;
		}

		private static bool IsRightHanded(IDMObject idmObj)
		{
			if (idmObj == null)
			{
				return false;
			}
			// Shape 18 is never treated as right-handed, whatever its handing.
			if (idmObj.CarcaseShapeNumber == "18")
			{
				return false;
			}
			return idmObj.LeftRightHandingType == IDMLeftRightHandingTypes.Right;
		}

		/// <summary>
		/// Only carcase shapes 27, 20 and 18 are treated as corner cabinets. The comparison is
		/// exact and case-sensitive.
		/// </summary>
		private static bool IsCornerCabinet(IDMObject idmObj)
		{
			if (idmObj.CarcaseShapeNumber == "27")
			{
				return true;
			}
			if (idmObj.CarcaseShapeNumber == "20")
			{
				return true;
			}
			if (idmObj.CarcaseShapeNumber == "18")
			{
				return true;
			}
			return false;
		}
	}
}
