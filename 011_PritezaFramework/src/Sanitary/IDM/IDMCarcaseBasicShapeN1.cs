/*
 * Turns a cabinet object's shape parameters into 3D geometry: the carcase box with its front
 * divisions, plus the plinth blinds, worktops, recess elements and ceiling fillers attached to it,
 * each built from a 2D outline and a height and stored back on the object with SetGeometry. Build
 * first chooses between a single block (BuildSimpleShape) and a real carcase. BuildCarcase
 * extrudes back, walls, bottom and top, and records the bottom outline in BaseBottomShape.
 * BuildFrontDivisions runs after it on the same instance and reads that outline to place shelves,
 * dividers and partitions, so for each object the two must run in that order. Companion objects
 * take their sizes from the parent cabinet and from neighbours found with GetConnectedCabinet, and
 * the Supported* overrides list which companions this shape allows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Sanitary.IDM
{
    /// <summary>
    /// Most Build* overrides here both return their group and store it on the passed object with
    /// SetGeometry; the zero-height ceiling filler is the exception.
    /// </summary>
    public class IDMCarcaseBasicShapeN1 : IDMCarcaseBasicShape
    {
        #region Overridden - Build

        /// <summary>
        /// Builds the cabinet body. The size tuple is read as width, depth, virtual depth. The
        /// shape parameter t decides whether the body is thin, and it also gives the carcase's
        /// second extent.
        /// </summary>
        public override Object3D Build(IDMObject idmObject)
        {
            (double width, double depth, double virtualCarcaseDepth) = GetCarcaseSize(idmObject);

            double t = GetShapeParameter(idmObject, "t");
            double h = GetShapeParameter(idmObject, "h");

            // For side panels whose height follows a connected plinth, the plinth height is added
            // here, so the simple-shape test and the front divisions cover it too.
            if (idmObject.IsSidePanelWithConnectedPlinthHeight())
                h += IDMDatabaseBuilder.Instance.GetHeightOfPlinth(idmObject);

            // cmd is fetched before the simple-shape test but is used only on the carcase path.
            IDMMaterialData cmd = IDMMaterialBuilder.Instance.GetCarcaseMaterialData(idmObject);

            // The second argument is depth, which IsSimpleShape compares with MinCabinetSize; a
            // simple shape returns before any front division or carcase work.
            if (IsSimpleShape(idmObject, depth, t, h)) return BuildSimpleShape(idmObject, depth, t, h);

            // Front divisions are computed with the height that includes any plinth extension.
            IDMFrontDivisions frontDivisions = GetObjectFrontDivisions(idmObject, depth, h);

            // h is read again from the profile, so the carcase and fronts below use the profile
            // height unless the plinth extension applies.
            if (!idmObject.IsSidePanelWithConnectedPlinthHeight()) h = GetShapeParameter(idmObject, "h");

            // Thin means t is below MinCabinetSize, or, in the UN_CTR_GROUP_1 class, at least four
            // boards; e.g. with a 16 board, t = 70 in that class gives 70 >= 64, so it is thin.
            bool isThin = t < MinCabinetSize || (idmObject.TypeKeyClass == IDMTypeKeyClass.UN_CTR_GROUP_1 && t >= 4 * BoardThickness);
            // sh is the front thickness passed to BuildFrontDivisions: the whole t for thin
            // objects, one board otherwise, and 5 for VIRTUALBOX fronts unless the island branch
            // below resets it.
            double sh = isThin ? t : BoardThickness;
            if (idmObject.FrontAppearanceType == IDMFrontAppearanceTypes.VIRTUALBOX)
                sh = 5;

            // ld is the carcase extent behind the front: the front is placed at Y = ld +
            // virtualCarcaseDepth, and a zero ld keeps BuildFrontDivisions from adding the inner
            // fittings.
            double ld = t;

            Object3DGroup group = new Object3DGroup();

            List<TransformableObject3DPart> tIDMFrontDivisionPart;
            if (isThin)
            {
                // A thin object that is not an island gets no carcase: group stays empty, ld stays
                // 0, and only the fronts are built.
                ld = 0;

                if (IsIsland(idmObject, h))
                {
                    // useCarcase gives a real carcase in the carcase material, drawn with zero
                    // wall thickness and as thin in BuildCarcase (no walls, no back). Otherwise a
                    // virtual-box carcase with 2-unit walls is drawn.
                    bool useCarcase = UseRealCarcase(idmObject);

                    ld = width;
                    // ld first takes the object's width, so the carcase's Y extent equals that
                    // width. Only in UN_CTR_GROUP_1 with a default t above four boards is it t
                    // minus one board, with a one-board front.
                    if (idmObject.TypeKeyClass == IDMTypeKeyClass.UN_CTR_GROUP_1 && idmObject.BasicProfile.ShapeParameters["t"].DefaultValue > 4 * BoardThickness)
                    {
                        ld = t - BoardThickness;
                        sh = BoardThickness;
                    }
                    IDMMaterialData boxMaterial = useCarcase ? cmd : IDMMaterialBuilder.Instance.GetVirtualBoxMaterialData();

                    group = BuildCarcase(idmObject, frontDivisions, useCarcase ? 0 : 2, depth, ld, h, boxMaterial, useCarcase);
                }
            }
            else
            {
                // Regular carcase: board-thick walls, X extent from depth and Y extent t, in the
                // carcase material.
                group = BuildCarcase(idmObject, frontDivisions, BoardThickness, depth, t, h, cmd, false);

                // A positive virtual depth adds a virtual-box block covering Y 0 to
                // virtualCarcaseDepth, and moves the carcase by virtualCarcaseDepth along Y,
                // matching the front offset ld + virtualCarcaseDepth. The group's transform is set
                // and compiled before the block is added as a child.
                if (virtualCarcaseDepth > 0)
                {
                    IDMMaterialData dtMaterialData = IDMMaterialBuilder.Instance.GetVirtualBoxMaterialData();
                    Rectangle2D virtualRect = new Rectangle2D(0, 0, depth, virtualCarcaseDepth);

                    var virtualGeometry = GetGeometry(dtMaterialData, new Area(virtualRect), h);
                    group.Transform = Matrix4D.BuildTranslation(0, virtualCarcaseDepth, 0);
                    group.CompileTransform();
                    group.Children.Add(virtualGeometry);
                }
            }

            // Starts as an empty list so the dishwasher check and SetTransformableParts still work
            // when there are no front divisions.
            tIDMFrontDivisionPart = new List<TransformableObject3DPart>();
            if (frontDivisions != null)
                tIDMFrontDivisionPart = BuildFrontDivisions(idmObject, frontDivisions, sh, depth, ld, h, new Point2D(0, ld + virtualCarcaseDepth), group, cmd);

            // For thin objects with a dishwasher, the last front part is taken as the dishwasher.
            // If the gap from the top of its bounding box up to h exceeds 80, a panel fills it;
            // e.g. h 720 with a box top at 600 leaves 120, so a panel is added.
            if (isThin && idmObject.HasEquipment(IDMEquipmentTypes.Dishwasher) && tIDMFrontDivisionPart != null && tIDMFrontDivisionPart.Count > 0)
            {
                var last = tIDMFrontDivisionPart[tIDMFrontDivisionPart.Count - 1];
                var dishwasher = last.Object3D;
                var dwBox = dishwasher.CalculateBoundingBox();
                if (dwBox.MaxZ < h && h - dwBox.MaxZ > 80)
                {
                    var dwLoc = new Point3D(dwBox.MinX, dwBox.MinY, dwBox.MaxZ);
                    AddDishwasherPanel(dishwasher, dwLoc, h, dwBox.MaxX - dwBox.MinX, t);
                }
            }

            // If BuildFrontDivisions returned null, SetTransformableParts is not called and the
            // object keeps its earlier parts.
            if (tIDMFrontDivisionPart != null)
                idmObject.SetTransformableParts(tIDMFrontDivisionPart);

            idmObject.SetGeometry(group);

            return group;
        }

        /// <summary>
        /// Adds a panel above the dishwasher as a child of the dishwasher's own group. Widths
        /// within 10 of 600 select the "60" panel material and any other width selects "45". The
        /// panel stops 4 below h. Example: width 598, h 720 and a top at 600 give "60" and a
        /// 116-high panel.
        /// </summary>
        private void AddDishwasherPanel(Object3DGroup dishwasher, Point3D dwLoc, double h, double width, double depth)
        {
            string panelSize = Math.Abs(width - 600) < 10 ? "60" : "45";
            var panelWidth = width;
            var panelHeight = h - dwLoc.Z - 4;
            // The uint casts truncate width and height only for the material lookup; the geometry
            // below uses the unrounded values.
            var panelMaterial = IDMMaterialBuilder.Instance.GetDishwasherPanelMaterial(panelSize, (uint)panelWidth, (uint)panelHeight);

            // The footprint is the dishwasher width by the object's t (passed in as depth). It is
            // extruded by panelHeight and moved to the top corner of the dishwasher's box.
            Rectangle2D rect = new Rectangle2D(0, 0, panelWidth, depth);

            var geometry = GetGeometry(panelMaterial, new Area(rect), panelHeight);
            geometry.Transform = Matrix4D.BuildTranslation(dwLoc.X, dwLoc.Y, dwLoc.Z);
            geometry.CompileTransform();
            dishwasher.Children.Add(geometry);
        }

        #endregion Overridden - Build

        #region Overridden - BuildPlinthBlind

        /// <summary>
        /// Builds one board-thick plinth strip as tall as the plinth height, truncated to an int.
        /// Here the size tuple's first item is read as depth and its second as width. Side plinths
        /// use a computed length; any other side type uses the full width.
        /// </summary>
        public override Object3D BuildPlinthBlind(IDMObject idmObjectPlind)
        {
            var currentPlinth = idmObjectPlind as IDMPlinthObject;
            (double depth, double width, double virtualCarcaseDepth) = GetCarcaseSize(currentPlinth);

            double totalDepth = depth + virtualCarcaseDepth;
            Object3DGroup group = new Object3DGroup();
            double thickness = BoardThickness;
            int h = (int)IDMDatabaseBuilder.Instance.GetHeightOfPlinth(idmObjectPlind);

            IDMMaterialData carcaseMaterial = IDMMaterialBuilder.Instance.GetPlinthMaterialData(currentPlinth);

            if (currentPlinth.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left ||
                currentPlinth.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Right)
            {
                // Default side length: full depth including virtual depth, less 48 and one board;
                // e.g. 560 total with a 16 board gives 496.
                double sideLength = totalDepth - 48 - thickness;
                if (currentPlinth.Parent != null)
                {
                    // The neighbour on the plinth's own side is looked up. The length is
                    // recomputed only if that neighbour supports a plinth on the opposite side.
                    var cabinet = currentPlinth.Parent.GetConnectedCabinet(IDMTypeKeys.CAB, currentPlinth.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Right);
                    if (cabinet != null)
                    {
                        if (IDMGeometryBuilder.Instance.GetSupportedPlinthTypes(cabinet).Contains(currentPlinth.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Right ?
                               IDMPlinthObject.PlinthSideTypes.Left : IDMPlinthObject.PlinthSideTypes.Right))
                        {
                            // The length then starts from the parent's left carcase thickness.
                            // When the neighbour's facing carcase is thinner, it is shortened by
                            // that thickness less one board; e.g. parent 560, neighbour 320 and a
                            // 16 board give 560 - 304 = 256.
                            sideLength = currentPlinth.Parent.GetCarcaseThicknessLeft();
                            double plinthCarcaseThickness = currentPlinth.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left ?
                                                 cabinet.GetCarcaseThicknessLeft() : cabinet.GetCarcaseThicknessRight();
                            if (plinthCarcaseThickness < sideLength)
                                sideLength -= plinthCarcaseThickness - thickness;
                        }
                    }
                }

                Rectangle2D rect = new Rectangle2D(0, 0, sideLength, thickness);
                Object3D geometry = GetGeometry(carcaseMaterial, new Area(rect), h);
                group.Children.Add(geometry);
            }
            else
            {
                Rectangle2D rect = new Rectangle2D(0, 0, width, thickness);
                Object3D geometry = GetGeometry(carcaseMaterial, new Area(rect), h);
                group.Children.Add(geometry);
            }

            idmObjectPlind.SetGeometry(group);

            return group;
        }

        /// <summary>
        /// Returns an empty list when plinths are not supported at all. Otherwise Front comes
        /// first, followed by Right and Left except for UN_CTR_GROUP_1 objects and DREBD base
        /// types.
        /// </summary>
        public override List<IDMPlinthObject.PlinthSideTypes> GetSupportedPlinthTypes(IDMObject idmObject)
        {
            List<IDMPlinthObject.PlinthSideTypes> plinths = new List<IDMPlinthObject.PlinthSideTypes>();
            if (!IsPlinthSupported(idmObject))
                return plinths;

            plinths.Add(IDMPlinthObject.PlinthSideTypes.Front); // Always allow front plinth

            if (idmObject.TypeKeyClass == IDMTypeKeyClass.UN_CTR_GROUP_1 ||
                idmObject.BaseType == IDMTypeKeys.DREBD)
                return plinths;

            plinths.Add(IDMPlinthObject.PlinthSideTypes.Right);
            plinths.Add(IDMPlinthObject.PlinthSideTypes.Left);

            return plinths;
        }

        #endregion Overridden - BuildPlinthBlind

        #region Overridden - BuildWorktop

        /// <summary>
        /// Builds the worktop slab, worktop height thick, over width by carcase depth plus virtual
        /// depth. The basic profile is rebuilt first so GetCarcaseSize reads current parameters. A
        /// sink cutout comes from this worktop's own sink, else from the neighbour found with
        /// GetConnectedCabinet(CAB, true), else from the one found with false. With no sink the
        /// slab is a plain rectangle.
        /// </summary>
        public override Object3D BuildWorktop(IDMObject idmWorktopObject)
        {
            var cWorktop = idmWorktopObject as IDMWorktopObject;
            cWorktop.RebuildBasicProfile();
            (double carcaseDepth, double width, double virtualDepth) = GetCarcaseSize(cWorktop);

            double depth = carcaseDepth + virtualDepth;

            Object3DGroup group = new Object3DGroup();
            double h = IDMCarcaseBasicShape.GetWorktopHeight(cWorktop);

            Point2D point1 = Point2D.Zero;
            Point2D point2 = new Point2D(width, 0);

            IDMMaterialData worktopMaterial = IDMMaterialBuilder.Instance.GetWorktopMaterialData(cWorktop);
            Point2D point1Up = new Point2D(0, depth);
            Point2D point2Up = new Point2D(width, depth);

            var segment1 = new Segment2D(point1, point2);
            var segment2 = new Segment2D(point1Up, point2Up);

            // The null-conditionals turn a missing parent or neighbour into null, which the sink
            // checks below treat as having no sink.
            var left = cWorktop?.Parent?.GetConnectedCabinet(IDMTypeKeys.CAB, true);
            var leftWorktop = left == null ? null : IDMDatabaseBuilder.GetWorktop(left);

            var right = cWorktop?.Parent?.GetConnectedCabinet(IDMTypeKeys.CAB, false);
            var rightWorktop = right == null ? null : IDMDatabaseBuilder.GetWorktop(right, true);

            if (cWorktop.SinkObject != null)
            {
                var geometry = BuildWorktopWithSink(cWorktop.SinkObject, null, cWorktop, worktopMaterial, width, depth, h);
                if (geometry != null)
                    group.Children.Add(geometry);
            }
            else if (leftWorktop?.SinkObject != null)
            {
                var foundSink = leftWorktop?.SinkObject;
                var foundConnector = IDMGeometryBuilder.Instance.GetSinkConnector(foundSink);
                // The neighbour's sink connector is shifted by minus that neighbour's width along
                // X before the cutout is computed, so it lies before this worktop's X = 0.
                foundConnector.Location -= left.Width * Vector3D.OrtX;

                var geometry = BuildWorktopWithSink(foundSink, foundConnector, cWorktop, worktopMaterial, width, depth, h);
                if (geometry != null)
                    group.Children.Add(geometry);
            }
            else if (rightWorktop?.SinkObject != null)
            {
                var foundSink = rightWorktop?.SinkObject;
                var foundConnector = IDMGeometryBuilder.Instance.GetSinkConnector(foundSink);
                // Here the shift is plus this worktop's width, so the neighbour's sink lies beyond
                // this worktop's far X edge.
                foundConnector.Location += width * Vector3D.OrtX;

                var geometry = BuildWorktopWithSink(foundSink, foundConnector, cWorktop, worktopMaterial, width, depth, h);
                if (geometry != null)
                    group.Children.Add(geometry);
            }
            else
            {
                if (idmWorktopObject.Parent != null)
                    SetWorktopOffset(idmWorktopObject.Parent, worktopMaterial, cWorktop);

                // The rectangle runs from (0, 0) to (width, depth); the two segments only supply
                // these corners. The texture is shifted by minus half the material's texture
                // offset, with OrtY as the mapping direction.
                var area = new Area(new Rectangle2D(segment1.P1, segment2.P2));
                var geometry = GetGeometry(worktopMaterial.Material, area, h, worktopMaterial.TextureAllignment, worktopMaterial.TextureHeight, worktopMaterial.TextureWidth,
                    -worktopMaterial.TextureOffset / 2, 0, 0, Vector3D.OrtY);

                group.Children.Add(geometry);
            }

            idmWorktopObject.SetGeometry(group);

            return group;
        }

        /// <summary>
        /// Builds a sink worktop. connector is null for the worktop's own sink and is the shifted
        /// neighbour connector otherwise. The width-by-depth area gets the layout from
        /// GetSinkCutout applied through RemoveHandleAdjustFeature when one exists. The area is
        /// then extruded with caps to h and mapped with the same texture settings as the plain
        /// path.
        /// </summary>
        private Object3D BuildWorktopWithSink(IDMSinkObject sink, AbstractConnector connector, IDMWorktopObject idmWorktopObject, IDMMaterialData material, double width, double depth, double h)
        {
            double worktopDepth = depth + 0D;

            var area = new Area(new Rectangle2D(width, worktopDepth));

            var layout = GetSinkCutout(sink, idmWorktopObject, connector);
            if (layout != null)
                area = RemoveHandleAdjustFeature(area, layout, idmWorktopObject);

            if (idmWorktopObject.Parent != null)
                SetWorktopOffset(idmWorktopObject.Parent, material, idmWorktopObject);

            var model = BaseTool3D.ExtrudeWithCaps(area, h);

            GeometryBuilder.ApplyAutoMappingIfNeeded(model, -material.TextureOffset / 2, material.TextureAllignment, material.TextureHeight, material.TextureWidth,
                0, 0, Vector3D.OrtY);

            return new MaterialObejct3D(material.Material, model);
        }

        #endregion Overridden - BuildWorktop

        #region Overridden - BuildRecessElement

        /// <summary>
        /// Both worktop-side types are built as worktop-height recesses in BuildRecessElement;
        /// DEFAULT falls through to the slider recess.
        /// </summary>
        public override List<IDMRecessElementObject.RecessElementTypes> GetSupportedRecessElementTypes(IDMObject idmObject)
        {
            return new List<IDMRecessElementObject.RecessElementTypes>()
            {
                IDMRecessElementObject.RecessElementTypes.DEFAULT,
                IDMRecessElementObject.RecessElementTypes.WORKTOP_LEFT,
                IDMRecessElementObject.RecessElementTypes.WORKTOP_RIGHT,
            };
        }

        /// <summary>
        /// Returns null for objects that are not recess elements. Worktop-side recesses take their
        /// thickness from the parent's main worktop t. Without a main worktop they use the
        /// element's own t plus t_v, e.g. 38 + 2 = 40. The last argument is two thirds of a board.
        /// </summary>
        public override Object3D BuildRecessElement(IDMObject idmObjectRecessElement)
        {
            var recessElement = idmObjectRecessElement as IDMRecessElementObject;
            if (recessElement == null)
                return null;

            if (recessElement.LocationType == IDMRecessElementObject.RecessElementTypes.WORKTOP_RIGHT ||
                recessElement.LocationType == IDMRecessElementObject.RecessElementTypes.WORKTOP_LEFT)
            {
                var worktop = GetWorktop(recessElement.Parent, IDMWorktopObject.WorktopTypes.Main);
                var worktopThickness = worktop != null ? GetShapeParameter(worktop, "t") :
                        GetShapeParameter(recessElement, "t") + GetShapeParameter(recessElement, "t_v");
                return BuildRecessElement(recessElement, worktopThickness, BoardThickness / 1.5);
            }

            return BuildSliderRecessElement(recessElement);
        }

        #endregion Overridden - BuildRecessElement

        #region Overridden - BuildCeilingFiller

        /// <summary>
        /// Only these three sides are offered; ConnectedToSurface gives results for exactly these.
        /// </summary>
        public override List<IDMCabinetSideTypes> GetSupportedSides(IDMObject idmObject)
        {
            return new List<IDMCabinetSideTypes>()
            {
                IDMCabinetSideTypes.Left,
                IDMCabinetSideTypes.Right,
                IDMCabinetSideTypes.Back,
            };
        }

        /// <summary>
        /// Decides whether a cabinet side touches a construction face. A worktop is tested itself,
        /// and a non-worktop without a parent is tested through its main worktop. When a room
        /// object is found, one edge of its local Width-by-Thickness rectangle is mapped into plan
        /// coordinates. GetConnectedFace then searches that edge at the global mounting height,
        /// with maxDepth 600 and 10 as its last argument. That answer is final, and any other side
        /// type gives false.
        /// </summary>
        public override bool ConnectedToSurface(AbstractConnector connector, IDMObject idmObject, IDMCabinetSideTypes cabinetSideType)
        {
            var idmWorktopObject = idmObject as IDMWorktopObject;
            if (idmWorktopObject == null && idmObject.Parent == null)
                idmWorktopObject = GetWorktop(idmObject, IDMWorktopObject.WorktopTypes.Main);

            if (idmWorktopObject != null)
            {
                var idmRoomObject = GetRoomObject(idmWorktopObject);
                if (idmRoomObject != null)
                {
                    var maxDepth = 600;
                    var affine = idmRoomObject.GetMatrix2D();
                    var location = affine.Transform(Point2D.Zero);
                    var location2 = affine.Transform(new Point2D(idmRoomObject.Width, 0));
                    ConstructionFace foundFace = null;

                    // Back uses the edge from local (0, 0) to (Width, 0), Left runs from (0, 0) to
                    // (0, Thickness), and Right from (Width, 0) to (Width, Thickness).
                    if (cabinetSideType == IDMCabinetSideTypes.Back)
                    {
                        foundFace = ConnectorsHelper.GetConnectedFace(new Segment2D(location, location2), idmRoomObject.GlobalMountingHeight, maxDepth, 10);
                    }
                    else if (cabinetSideType == IDMCabinetSideTypes.Left)
                    {
                        location2 = affine.Transform(new Point2D(0, idmRoomObject.Thickness));
                        foundFace = ConnectorsHelper.GetConnectedFace(new Segment2D(location, location2), idmRoomObject.GlobalMountingHeight, maxDepth, 10);
                    }
                    else if (cabinetSideType == IDMCabinetSideTypes.Right)
                    {
                        location = affine.Transform(new Point2D(idmRoomObject.Width, 0));
                        location2 = affine.Transform(new Point2D(idmRoomObject.Width, idmRoomObject.Thickness));
                        foundFace = ConnectorsHelper.GetConnectedFace(new Segment2D(location, location2), idmRoomObject.GlobalMountingHeight, maxDepth, 10);
                    }

                    if (foundFace != null)
                        return true;

                    return false;
                }
            }

            // Without a worktop or room object, only the back side can match: the connector's Y
            // must be almost 0, with 2 passed as the allowance.
            if (cabinetSideType == IDMCabinetSideTypes.Back)
            {
                return connector.Location.Y.AlmostEqualTo(0, 2);
            }

            return false;
        }

        /// <summary>
        /// BuildCeilingFiller and GetCeilingFillerConnector handle these three location types; any
        /// other gives an empty group or the base connector.
        /// </summary>
        public override List<IDMCeilingFiller.CeilingFillerSideTypes> GetSupportedCeilingFillerTypes(IDMObject idmObject)
        {
            return new List<IDMCeilingFiller.CeilingFillerSideTypes>()
            {
                IDMCeilingFiller.CeilingFillerSideTypes.Right,
                IDMCeilingFiller.CeilingFillerSideTypes.BACK,
                IDMCeilingFiller.CeilingFillerSideTypes.Left,
            };
        }

        /// <summary>
        /// Builds a board-thick filler as tall as the filler height. A zero height returns a new
        /// empty group without calling SetGeometry, so the object's earlier geometry stays. Here
        /// the size tuple's first item is read as depth. Back fillers run the full width. Side
        /// fillers take their length from the parent's left carcase thickness and are shortened
        /// where a BACKONLY neighbour on that side is thinner, as plinths are, but without the 48
        /// allowance.
        /// </summary>
        public override Object3D BuildCeilingFiller(IDMObject idmObjectCeilingFiller)
        {
            var currentCeilingFiller = idmObjectCeilingFiller as IDMCeilingFiller;
            (double depth, double width, double virtualDepth) = GetCarcaseSize(currentCeilingFiller);
            double totalDepth = depth + virtualDepth;
            Object3DGroup group = new Object3DGroup();
            double thickness = BoardThickness;
            double height = GetCeilingFillerHeight(idmObjectCeilingFiller);
            if (height == 0)
                return new Object3DGroup();

            IDMMaterialData carcaseMaterial = IDMMaterialBuilder.Instance.GetVariationMaterial(currentCeilingFiller, IDMVariationTypes.FRONT_DIVISION_VERTICAL_SEPERATION);

            Area area = null;
            if (currentCeilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.BACK)
            {
                area = new Area(new Rectangle2D(0, 0, width, thickness));

                if (idmObjectCeilingFiller.Parent != null)
                    SetCeilingFillerOffset(idmObjectCeilingFiller.Parent, carcaseMaterial, currentCeilingFiller, width);
            }
            else if (currentCeilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Right ||
                     currentCeilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Left)
            {
                // Without a parent, the side length is the full depth plus the virtual depth.
                double sideLength = totalDepth;
                if (currentCeilingFiller.Parent != null)
                {
                    sideLength = currentCeilingFiller.Parent.GetCarcaseThicknessLeft();
                    var connectedObject = currentCeilingFiller.Parent.GetConnectedCabinet(IDMTypeKeys.BACKONLY, currentCeilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Right);
                    if (connectedObject != null)
                    {
                        var carcaseThickness = currentCeilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Right ?
                                                connectedObject.GetCarcaseThicknessRight() : connectedObject.GetCarcaseThicknessLeft();
                        // Example: parent 600, neighbour 350 and a 16 board give 600 - 334 = 266,
                        // and the rectangle below is one board shorter, 250 long.
                        if (carcaseThickness < sideLength)
                            sideLength -= carcaseThickness - thickness;
                    }
                }

                area = new Area(new Rectangle2D(0, 0, sideLength - thickness, thickness));
            }

            // area stays null for any other location type, leaving an empty group that is still
            // stored with SetGeometry.
            if (area != null)
            {
                Object3D geometry = GetGeometry(carcaseMaterial.Material, area, height, carcaseMaterial.TextureAllignment, carcaseMaterial.TextureHeight, carcaseMaterial.TextureWidth,
                    -carcaseMaterial.TextureOffset / 2, 0, 0, default(Vector3D));
                group.Children.Add(geometry);
            }

            idmObjectCeilingFiller.SetGeometry(group);

            return group;
        }

        /// <summary>
        /// Places side fillers; without a parent a default connector is returned. A right filler
        /// starts one board in along X at Y 0, rotated 90. A left filler sits at (carcase width -
        /// board, left thickness - board), rotated -90; e.g. width 600, left thickness 560 and a 16
        /// board give (584, 544).
        /// </summary>
        public override AbstractConnector GetCeilingFillerConnector(IDMCeilingFiller idmObject)
        {
            if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Right ||
                idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Left)
            {
                if (idmObject.Parent == null)
                    return new DefaultConnector();

                var isRight = idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Right;

                var width = idmObject.Parent.GetCarcaseWidth();
                var l = idmObject.Parent.GetCarcaseThicknessLeft();
                var recesssDepth = BoardThickness;

                var loc = isRight ? new Point2D(recesssDepth, 0) : new Point2D(width - recesssDepth, l - recesssDepth);

                // Only the right filler is moved: with a thinner BACKONLY neighbour on the right,
                // it shifts along Y by that thickness less one board, e.g. neighbour 350 and a 16
                // board give Y 334.
                if (isRight)
                {
                    var connectedObject = idmObject.Parent.GetConnectedCabinet(IDMTypeKeys.BACKONLY, idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Right);
                    if (connectedObject != null)
                    {
                        var carcaseThickness = connectedObject.GetCarcaseThicknessRight();
                        if (carcaseThickness < l)
                            loc += (carcaseThickness - recesssDepth) * Vector2D.OrtY;
                    }
                }
                return new DefaultConnector() { Location = new Point3D(loc, 0), RotationZ = isRight ? 90 : -90 };
            }

            return base.GetCeilingFillerConnector(idmObject);
        }

        #endregion Overridden - BuildCeilingFiller

        #region Private Methods

        /// <summary>
        /// Order matters: carcase objects are never simple, even when narrow or islands. Otherwise
        /// a single block is used for any of these: an extent below MinCabinetSize (Build passes
        /// its depth), an island, a PLIND or CABONLY base type, or a FRONT_ONLY or UN_WALL_PANEL
        /// class.
        /// </summary>
        private bool IsSimpleShape(IDMObject idmObject, double width, double t, double h)
        {
            if (IsCarcaseObject(idmObject)) return false;
            if (width < MinCabinetSize) return true;
            if (IsIsland(idmObject, h)) return true;

            if (idmObject.BaseType == IDMTypeKeys.PLIND) return true;
            if (idmObject.BaseType == IDMTypeKeys.CABONLY) return true;
            if (idmObject.TypeKeyClass == IDMTypeKeyClass.FRONT_ONLY) return true;
            if (idmObject.TypeKeyClass == IDMTypeKeyClass.UN_WALL_PANEL) return true;

            return false;
        }

        /// <summary>
        /// Every condition must hold: BACKONLY base type, UN_CTR_GROUP_1 class, a product database
        /// that passes the manufacturer check, and an order number ending in G. A missing link in
        /// ProductGroup.Series.DatabaseInfo gives false.
        /// </summary>
        private bool UseRealCarcase(IDMObject idmObject)
        {
            if (idmObject.BaseType != IDMTypeKeys.BACKONLY) return false;
            if (idmObject.TypeKeyClass != IDMTypeKeyClass.UN_CTR_GROUP_1) return false;

            var databaseInfo = idmObject.ProductGroup?.Series?.DatabaseInfo;
            if (databaseInfo == null || !databaseInfo.Is_BURGER_ManufacturerDB()) return false;

            if (idmObject.OrderNumber.EndsWith("G")) return true;

            return false;
        }

        /// <summary>
        /// Extrudes a single block of width by t to height h and stores it with an empty part list.
        /// The material is chosen in two passes. First it is front material for front classes or a
        /// known front appearance, else carcase material. Then a base-type or class match below
        /// overrides it.
        /// </summary>
        private Object3DGroup BuildSimpleShape(IDMObject idmObject, double width, double t, double h)
        {
            IDMMaterialData cmd;
            if (idmObject.TypeKeyClass == IDMTypeKeyClass.FRONT_GROUP_MAIN || idmObject.TypeKeyClass == IDMTypeKeyClass.FRONT_ONLY)
                cmd = IDMMaterialBuilder.Instance.GetFrontMaterialData(idmObject);
            else if (idmObject.FrontAppearanceType != IDMFrontAppearanceTypes.Unknown)
                cmd = IDMMaterialBuilder.Instance.GetFrontMaterialData(idmObject);
            else
                cmd = IDMMaterialBuilder.Instance.GetCarcaseMaterialData(idmObject);

            // Base types are checked before classes in this chain, so a FRONT_ONLY object with one
            // of these base types keeps the base type's material.
            if (idmObject.BaseType == IDMTypeKeys.CABONLY)
                cmd = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.ACCESSORIES_CONNECTOR);

            else if (idmObject.BaseType == IDMTypeKeys.APPBD)
                cmd = IDMMaterialBuilder.Instance.GetWorktopMaterialData(idmObject);

            else if (idmObject.BaseType == IDMTypeKeys.PLIND)
                cmd = IDMMaterialBuilder.Instance.GetPlinthMaterialData(idmObject);

            else if (idmObject.BaseType == IDMTypeKeys.IRCBD)
                cmd = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.WALL_PANEL_INSIDE);

            else if (idmObject.BaseType == IDMTypeKeys.ORCBD)
            {
                // Fallback chain: the next variation is tried whenever the previous result or its
                // IDMMaterial is null.
                cmd = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.WALL_PANEL_INSIDE);
                if (cmd?.IDMMaterial == null) cmd = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.WALL_PANEL_FRONT);
                if (cmd?.IDMMaterial == null) cmd = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.WALL_PANEL_BACK);
            }
            else if (idmObject.BaseType == IDMTypeKeys.IHBD)
            {
                cmd = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.WALL_PANEL_FRONT);
                if (cmd?.IDMMaterial == null) cmd = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.WALL_PANEL_BACK);
            }
            else if (idmObject.BaseType == IDMTypeKeys.ARKPD)
                cmd = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.FRONT_DIVISION_VERTICAL_SEPERATION);

            else if (idmObject.TypeKeyClass == IDMTypeKeyClass.FRONT_ONLY)
            {
                // The material's delivered orientation sets the texture alignment: "H" gives a
                // quarter turn (π/2), anything else gives 0. The value is written into the
                // returned material data.
                cmd = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.BOTTOM_FRONT);
                if (cmd?.IDMMaterial != null)
                {
                    if (cmd.IDMMaterial.TEXTURE_DELIVERED_ORIENTATION == "H")
                        cmd.TextureAllignment = Math.PI / 2;
                    else
                        cmd.TextureAllignment = 0;
                }
            }
            else if (idmObject.TypeKeyClass == IDMTypeKeyClass.FRONT_GROUP_BOTTOM)
            {
                // Unlike the ORCBD chain, BOTTOM_FRONT is tried only when the result itself is
                // null, not when just its IDMMaterial is.
                cmd = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.BOTTOM_FRONT_BOTTOM_PART);
                if (cmd == null)
                    cmd = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.BOTTOM_FRONT);
                if (cmd?.IDMMaterial != null)
                {
                    if (cmd.IDMMaterial.TEXTURE_DELIVERED_ORIENTATION == "H")
                        cmd.TextureAllignment = Math.PI / 2;
                    else
                        cmd.TextureAllignment = 0;
                }
            }
            else if (idmObject.TypeKeyClass == IDMTypeKeyClass.UN_WALL_PANEL)
            {
                cmd = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.BOTTOM_FRONT_BOTTOM_PART);
                if (cmd == null)
                    cmd = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.BOTTOM_FRONT);
                if (cmd?.IDMMaterial != null)
                {
                    if (cmd.IDMMaterial.TEXTURE_DELIVERED_ORIENTATION == "H")
                        cmd.TextureAllignment = Math.PI / 2;
                    else
                        cmd.TextureAllignment = 0;
                }
            }

            Rectangle2D rect = new Rectangle2D(0, 0, width, t);

            Object3D geometry;
            // APPBD blocks use the worktop material with its texture offset halved and negated and
            // OrtZ as the mapping direction; every other case uses the plain material overload.
            if (idmObject.BaseType == IDMTypeKeys.APPBD)
                geometry = GetGeometry(cmd.Material, new Area(rect), h, cmd.TextureAllignment, cmd.TextureHeight, cmd.TextureWidth,
                    -cmd.TextureOffset / 2, 0, 0, Vector3D.OrtZ);
            else
                geometry = GetGeometry(cmd, new Area(rect), h);

            Object3DGroup group = new Object3DGroup();
            group.Children.Add(geometry);

            List<TransformableObject3DPart> tIDMFrontDivisionPart = new List<TransformableObject3DPart>();

            // An empty list is passed, so a simple shape carries no movable front parts.
            idmObject.SetTransformableParts(tIDMFrontDivisionPart);

            idmObject.SetGeometry(group);

            return group;
        }

        /// <summary>
        /// Only objects without a parent have virtual depth: it is the profile's t_v value. The
        /// result is 0 when there is no profile, the object has a parent, or t_v is absent.
        /// </summary>
        public override double GetVirtualDepth(IDMObject idmObject)
        {
            if (idmObject.BasicProfile == null)
                return 0;
            if (idmObject.Parent != null)
                return 0;
            if (!idmObject.BasicProfile.ShapeParameters.ContainsKey("t_v"))
                return 0;
            return idmObject.BasicProfile.ShapeParameters["t_v"].Value;
        }

        /// <summary>
        /// Measures one side wall without adding it to any model. The outline has depth along X and
        /// width along Y. The right wall covers X from depth - board to depth and Y from one board
        /// to width, and the left wall covers X 0 to one board; each is moved 4 outward in X. That
        /// move is compiled first, then Transform is replaced by the caller's matrix and compiled
        /// again before the box is taken.
        /// </summary>
        public override BoundingBox GetBoundingBoxOfLeftOrRightSide(IDMObject idmObject, Matrix4D transform, bool right = true)
        {
            var (carcaseWidth, carcaseDepth, virtualDepth) = GetCarcaseSize(idmObject);
            double depth = carcaseDepth;
            double width = carcaseWidth;
            double h = GetShapeParameter(idmObject, "h");

            double sideThickness = BoardThickness;

            Point2D point1 = new Point2D(0, 0);
            Point2D point2 = new Point2D(depth, 0);
            Point2D point3 = new Point2D(depth, width);
            Point2D point4 = new Point2D(0, width);

            Point2D point1Down = new Point2D(sideThickness, sideThickness);
            Point2D point2Down = new Point2D(depth - sideThickness, sideThickness);
            Point2D point3Down = new Point2D(depth - sideThickness, width);
            Point2D point4Down = new Point2D(sideThickness, width);

            IDMMaterialData carcaseMaterial = IDMMaterialBuilder.Instance.GetLeftRightSidesMaterialData();
            Object3D returnedGeometry = null;
            if (right)
            {
                var segment3 = new Segment2D(new Point2D(point2.X, point2Down.Y), point3);
                var segment4 = new Segment2D(point2Down, point3Down);

                returnedGeometry = GetGeometryByParallelLines(segment3, segment4, carcaseMaterial, h);
                returnedGeometry.Transform = Matrix4D.BuildTranslation(4, 0, 0);
                returnedGeometry.CompileTransform();
            }
            else
            {
                var segment1 = new Segment2D(point4, new Point2D(point1.X, point1Down.Y));
                var segment2 = new Segment2D(point4Down, point1Down);
                returnedGeometry = GetGeometryByParallelLines(segment1, segment2, carcaseMaterial, h);
                returnedGeometry.Transform = Matrix4D.BuildTranslation(-4, 0, 0);
                returnedGeometry.CompileTransform();
            }

            returnedGeometry.Transform = transform;
            returnedGeometry.CompileTransform();

            return returnedGeometry.CalculateBoundingBox();
        }

        /// <summary>
        /// Builds the front parts from p along +X, frontWidth thick, then adds hinges, handles and
        /// links for doors without handles. In Build, a non-empty group means BuildCarcase has just
        /// run and set BaseBottomShape. Only then, and with a non-zero dtDepth, are inner fittings
        /// added; otherwise only inside handles are. applyDoor finishes the parts with a
        /// quarter-turn angle, and its result is returned.
        /// </summary>
        private List<TransformableObject3DPart> BuildFrontDivisions(IDMObject idmObject, IDMFrontDivisions frontDivisions, double frontWidth, double objDepth, double dtDepth, double objHeight,
                                                      Point2D p, Object3DGroup group, IDMMaterialData cmd)
        {
            var tIDMFrontDivisionPart = BuildFrontGeometry(idmObject, frontDivisions, objHeight, objDepth, p, new Vector2D(1, 0), frontWidth);
            BuildFDHingesAndHandlesPosition(tIDMFrontDivisionPart, idmObject);

            BuildHandlesGeometry(tIDMFrontDivisionPart, idmObject, frontWidth);

            ConnectDoorsWithoutHandles(tIDMFrontDivisionPart);

            if (group.Children.Count != 0 && dtDepth != 0)
            {
                ConnectSlidingDoors(idmObject, tIDMFrontDivisionPart);

                // basePoint is p moved back by dtDepth; from Build that gives (0,
                // virtualCarcaseDepth), the shifted carcase origin.
                var basePoint = new Point2D(p.X, p.Y - dtDepth);

                BuildHobConnectorParts(tIDMFrontDivisionPart, frontWidth, dtDepth, idmObject.EquipmentTypes.Contains(IDMEquipmentTypes.HOBCONNECTOR));

                BuildFastenings(tIDMFrontDivisionPart, frontWidth, objDepth, dtDepth);

                // Shelves, dividers and partitions all read BaseBottomShape, placed at basePoint.
                BuildShelves(tIDMFrontDivisionPart, idmObject, cmd, BoardThickness, objDepth, dtDepth, basePoint);

                BuildDividers(tIDMFrontDivisionPart, idmObject, cmd, BoardThickness, objDepth, dtDepth, basePoint);

                BuildPartitionsGeometry(tIDMFrontDivisionPart, idmObject, cmd, objDepth, dtDepth, BaseBottomShape, basePoint);

                BuildInsideCarcaseHandles(tIDMFrontDivisionPart, objDepth, dtDepth, basePoint);
            }
            else
            {
                var basePoint = new Point2D(p.X, p.Y - dtDepth);
                BuildInsideCarcaseHandles(tIDMFrontDivisionPart, objDepth, dtDepth, basePoint);
            }

            return applyDoor(tIDMFrontDivisionPart, idmObject, group, default(Vector2D), Math.PI / 2);
        }

        /// <summary>
        /// Forwards to AssignCarcase, with a flag saying whether the object has HOBCONNECTOR
        /// equipment.
        /// </summary>
        private void BuildHobConnectorParts(List<IDMFrontDivisionPart> tIDMFrontDivisionPart, double frontWidth, double dtDepth, bool kochfeldFlag)
        {
            AssignCarcase(tIDMFrontDivisionPart, frontWidth, dtDepth, kochfeldFlag);
        }

        /// <summary>
        /// RAIL cells get panels from BuildPreAbsorventePanels and SILL cells from
        /// BuildAbsorventePanels, each wrapped in a new group as the cell's FasteningGeometry;
        /// other cells are left unchanged. tcheight is the cell's position plus its bottom margin,
        /// e.g. 200 + 3 = 203.
        /// </summary>
        private void BuildFastenings(List<IDMFrontDivisionPart> tIDMFrontDivisionPart, double frontWidth, double objDepth, double dtDepth)
        {
            foreach (var div in tIDMFrontDivisionPart)
            {
                foreach (var frontCell in div.GetFrontCellItems())
                {
                    double tcheight = frontCell.CurrentCellPosition + frontCell.MarginBottom;
                    if (frontCell.FrontCell.FrontCellType == IDMFrontCellTypes.RAIL)
                    {
                        var geometries = BuildPreAbsorventePanels(frontWidth, objDepth, dtDepth, frontCell.CellHeight, tcheight);
                        var fasteningGroup = new Object3DGroup();
                        fasteningGroup.Children.AddRange(geometries);

                        frontCell.FasteningGeometry = fasteningGroup;
                    }
                    else if (frontCell.FrontCell.FrontCellType == IDMFrontCellTypes.SILL)
                    {
                        var geometries = BuildAbsorventePanels(frontWidth, objDepth, dtDepth, frontCell.CellHeight, tcheight);
                        var fasteningGroup = new Object3DGroup();
                        fasteningGroup.Children.AddRange(geometries);

                        frontCell.FasteningGeometry = fasteningGroup;
                    }
                }
            }
        }

        /// <summary>
        /// The shelf rectangle is the interior inset by one thickness on every side from basePoint;
        /// e.g. depth 600, heightBottom 560 and thickness 16 give 568 by 528, starting 16 in from
        /// basePoint. The bottom outline is moved to basePoint to match the shifted carcase.
        /// </summary>
        protected void BuildShelves(List<IDMFrontDivisionPart> tIDMFrontDivisionPart, IDMObject idmObject, IDMMaterialData cmd, double thickness, double depth, double heightBottom, Point2D basePoint)
        {
            Rectangle2D rect = new Rectangle2D(basePoint.X + thickness, basePoint.Y + thickness, depth - 2 * thickness, heightBottom - 2 * thickness);
            var shape = BaseBottomShape.CreateTransformedShape(AffineTransform.GetTranslateInstance(basePoint.X, basePoint.Y));

            BuildFrontShelves(tIDMFrontDivisionPart, idmObject, cmd, thickness, rect, shape);
        }

        /// <summary>
        /// Only the moved bottom outline is passed on to BuildShelvesGeometry.
        /// </summary>
        protected void BuildDividers(List<IDMFrontDivisionPart> tIDMFrontDivisionPart, IDMObject idmObject, IDMMaterialData cmd, double thickness, double depth, double dtDepth, Point2D basePoint)
        {
            var shape = BaseBottomShape.CreateTransformedShape(AffineTransform.GetTranslateInstance(basePoint.X, basePoint.Y));
            BuildShelvesGeometry(tIDMFrontDivisionPart, idmObject, cmd, shape);
        }

        /// <summary>
        /// True when any of the type key's equipment entries has number 17; BuildCarcase then omits
        /// the top rails.
        /// </summary>
        private bool HasEquipmentNumber17(IDMObject idmObject)
        {
            foreach (var equipment in idmObject.TypeKey.TK_EQUIPMENTS)
            {
                if (equipment.TK_EQUIPMENT_NO == 17)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Bottom outline from the latest BuildCarcase call on this instance, in carcase-local
        /// coordinates; each carcase built overwrites it.
        /// </summary>
        private GeneralPath BaseBottomShape { get; set; }

        /// <summary>
        /// Builds the box with width along X and depth along Y; the Y = 0 side, opposite the
        /// fronts, holds the back, which is shelfThickness deep. The "Down" points are inner
        /// corners inset by shelfThickness from the sides and back. Side panels drop one wall by
        /// CONSTRUCTION_ID: "R" drops the right, "N" keeps both, and any other value drops the
        /// left. Thin boxes that are not side panels get no walls and no back.
        /// </summary>
        private Object3DGroup BuildCarcase(IDMObject idmObject, IDMFrontDivisions frontDivisions, double shelfThickness, double width, double depth, double h, IDMMaterialData cmd, bool isThin)
        {
            Object3DGroup group = new Object3DGroup();

            Point2D point1 = new Point2D(0, 0);
            Point2D point2 = new Point2D(width, 0);
            Point2D point3 = new Point2D(width, depth);
            Point2D point4 = new Point2D(0, depth);

            Point2D point1Down = new Point2D(shelfThickness, shelfThickness);
            Point2D point2Down = new Point2D(width - shelfThickness, shelfThickness);
            Point2D point3Down = new Point2D(width - shelfThickness, depth);
            Point2D point4Down = new Point2D(shelfThickness, depth);

            bool right = true;
            bool left = true;

            if (idmObject != null && idmObject.TypeKeyClass == IDMTypeKeyClass.SIDEPANEL)
            {
                if (idmObject.CONSTRUCTION_ID == "R")
                {
                    right = false;
                    point2Down = new Point2D(width, shelfThickness);
                    point3Down = point3;
                }
                else if (idmObject.CONSTRUCTION_ID != "N")
                {
                    left = false;
                    point1Down = new Point2D(0, shelfThickness);
                    point4Down = point4;
                }
            }
            else if (isThin)
            {
                left = false;
                right = false;
            }

            if (!isThin)
            {
                var segment2 = new Segment2D(new Point2D(point1Down.X, point1.Y), new Point2D(point2Down.X, point2.Y));
                var segment3 = new Segment2D(point1Down, point2Down);

                // For order numbers with a specific prefix (case-insensitive) in the manufacturer
                // database, the back is only a 50-high strip, moved 35 along Y, with its top at h.
                if (idmObject.OrderNumber.ToUpper().StartsWith("MUH60") && idmObject.ProductGroup.Series.DatabaseInfo.Is_BURGER_ManufacturerDB())
                {
                    var shelf = GetGeometryByParallelLines(segment2, segment3, cmd, 50);
                    shelf.Transform = Matrix4D.BuildTranslation(0, 35, h - 50);
                    shelf.CompileTransform();
                    group.Children.Add(shelf);
                }
                else
                {
                    group.Children.Add(GetGeometryByParallelLines(segment2, segment3, cmd, h));
                }
            }

            var frontCellHeights = GetFrontCellHeightOffsets(frontDivisions, h);
            var fDheight = frontCellHeights.Item1;
            if (right)
            {
                var sideGeometry = BuildFront(new Point3D(width - shelfThickness, 0, 0), shelfThickness, depth, h, cmd, fDheight, frontCellHeights.Item2);
                if (sideGeometry != null)
                {
                    group.Children.Add(sideGeometry);
                }
            }

            if (left)
            {
                var sideGeometry = BuildFront(Point3D.Zero, shelfThickness, depth, h, cmd, fDheight, frontCellHeights.Item2);
                if (sideGeometry != null)
                {
                    group.Children.Add(sideGeometry);
                }
            }

            // This changes the caller's material data. The back and walls above use the original
            // alignment. The bottom, top or rails here, and the shelves later built from the same
            // cmd in BuildFrontDivisions, use it turned by a quarter turn.
            cmd.TextureAllignment += Math.PI / 2;

            // With zero thickness (the real-carcase island case), the inner corners stay on the
            // outer edges, but the bottom and top still get one board of thickness.
            if (shelfThickness == 0)
            {
                shelfThickness = BoardThickness;
            }

            var segment1 = new Segment2D(point1Down, point2Down);
            var segment4 = new Segment2D(point4Down, point3Down);

            // The bottom spans from the inner back edge to the Y = depth edge, shelfThickness
            // thick.
            group.Children.Add(GetGeometryByParallelLines(segment1, segment4, cmd, shelfThickness));

            // The same quadrilateral is kept as BaseBottomShape for the inner fittings.
            GeneralPath path = new GeneralPath();

            path.MoveTo(segment1.P1);
            path.LineTo(segment1.P2);
            path.LineTo(segment4.P2);
            path.LineTo(segment4.P1);
            path.ClosePath();

            BaseBottomShape = path;

            // Top rails replace a full top only when both walls exist; with equipment number 17,
            // no top is added at all.
            if (HasTopRails(idmObject, left & right, h))
            {
                if (!HasEquipmentNumber17(idmObject)) group.Children.AddRange(BuildTopRails(shelfThickness, h, cmd, segment1, segment4));
            }
            else
            {
                Rectangle2D bottomRect = new Rectangle2D(segment1.P1.X, segment1.P1.Y, segment1.P2.X - segment1.P1.X, segment4.P1.Y - segment1.P1.Y);

                var area1 = new Area(bottomRect);
                // When the last front-cell entry's first value exceeds h minus its second value
                // minus 5, a 23-deep strip along the top's max-Y edge is cut away; e.g. h 720 with
                // values 700 and 20 gives 700 > 695, so it is cut.
                if (fDheight.Count > 0 && fDheight[fDheight.Count - 1].Item1 > h - (fDheight[fDheight.Count - 1].Item2) - 5)
                {
                    area1.Subtract(new Area(new Rectangle2D(bottomRect.X, bottomRect.MaxY - 23, bottomRect.Width, 23)));
                }

                var geometry = GetGeometry(cmd, area1, shelfThickness);

                // The top is raised to h - shelfThickness so that its upper face is at h.
                geometry.Transform = Matrix4D.BuildTranslation(0, 0, (h - shelfThickness));
                geometry.CompileTransform();
                group.Children.Add(geometry);
            }

            return group;
        }

        /// <summary>
        /// depth here receives the carcase height h, so both rails have their top at h. The first
        /// rail runs FrontRailWidth from segment1, on the Y = shelfThickness side, toward +Y. The
        /// second is BackRailWidth wide and ends 25 short of segment4, on the Y = depth side; e.g.
        /// with segment4 at 560 it covers Y 455 to 535.
        /// </summary>
        private List<Object3D> BuildTopRails(double shelfThickness, double depth, IDMMaterialData cmd, Segment2D segment1, Segment2D segment4)
        {
            List<Object3D> objects3D = new List<Object3D>();

            Vector2D d = FrontRailWidth * Vector2D.OrtY;
            var geometry2 = GetGeometryByParallelLines(segment1, new Segment2D(segment1.P1 + d, segment1.P2 + d), cmd, shelfThickness);
            geometry2.Transform = Matrix4D.BuildTranslation(0, 0, (depth - shelfThickness));
            geometry2.CompileTransform();
            objects3D.Add(geometry2);

            d = -BackRailWidth * Vector2D.OrtY;
            var botttomSegment1 = new Segment2D(segment4.P1 - (25) * Vector2D.OrtY, segment4.P2 - (25) * Vector2D.OrtY);
            geometry2 = GetGeometryByParallelLines(new Segment2D(botttomSegment1.P1 + d, botttomSegment1.P2 + d), botttomSegment1, cmd, shelfThickness);
            geometry2.Transform = Matrix4D.BuildTranslation(0, 0, (depth - shelfThickness));
            geometry2.CompileTransform();
            objects3D.Add(geometry2);

            return objects3D;
        }

        // Depth of the front and back top rails of an open-topped carcase.
        private const double FrontRailWidth = 80;
        private const double BackRailWidth = 80;

        /// <summary>
        /// A base cabinet standing under the worktop, with both side walls, is closed by top rails
        /// instead of a full top.
        /// </summary>
        private bool HasTopRails(IDMObject idmObject, bool hasBothSides, double h)
        {
            // hasBothSides is left & right from BuildCarcase, so side panels missing a wall and
            // thin boxes get a full top instead.
            return hasBothSides && idmObject.BaseType == IDMTypeKeys.BaseCabinet && h <= BaseCabinetWorktopMaxHeight;
        }

        #endregion Private Methods
    }
}
