/*
 * Builds an IFC4 building model in memory with the Xbim toolkit and writes it to disk. The
 * constructor creates one store holding a project, a site, a building and a single storey, linked
 * by aggregation relationships. Later calls add walls, doors and windows, and triangle-mesh proxy
 * elements, and each new element is aggregated under that storey. A door or window cuts an opening
 * element into a wall found by GlobalId, so that wall must have been exported earlier through
 * ExportStraightWall by the same instance. SaveAs serialises the store and Dispose closes it. The
 * model, the spatial objects and the contexts live in static fields, so each new instance replaces
 * what every instance uses.
 */
using Xbim.Common;
using Xbim.Common.Step21;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4;
using Xbim.IO;
using Xbim.Common.Geometry;
using System.Linq;
using Xbim.Ifc4.PropertyResource;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Common.ExpressValidation;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.MaterialResource;
using Xbim.Ifc4.ExternalReferenceResource;
using Xbim.Ifc4.ActorResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.TopologyResource;
using Xbim.Ifc4.QuantityResource;
using System;
using System.Collections.Generic;
using Xbim.Ifc4.SharedComponentElements;
using Xbim.Ifc4.FacilitiesMgmtDomain;



namespace BimImport.Export
{
    /// <summary>
    /// Exposes the export operations through IIfcExporter. The only per-instance state is the wall
    /// direction map; everything else is static and is reassigned each time the constructor runs.
    /// </summary>
    public class IfcExporter : IIfcExporter, IDisposable
    {
        /// <summary>
        /// Read by the constructor and AddHeader, which pass it through
        /// Path.GetFileNameWithoutExtension to name the project and the header. Nothing in this
        /// class assigns it after its initializer.
        /// </summary>
        private static string m_fileName = string.Empty;
        /// <summary>
        /// The store that every static helper writes into. Each constructor call replaces it with a
        /// new in-memory IFC4 store.
        /// </summary>
        private static IfcStore m_ifcModel;
        /// <summary>
        /// Taken from the project in AddHistory, then attached to the site, building, storey,
        /// aggregation relationships and proxies, so they all share one owner history.
        /// </summary>
        private static IIfcOwnerHistory ownerHistory;
        /// <summary>
        /// Root of the spatial chain project → site → building → storey. Its Name also prefixes the
        /// names of the site, building and storey.
        /// </summary>
        private static IIfcProject m_project;
        private static IIfcSite site;
        private static IIfcBuilding m_building;
        /// <summary>
        /// The relating object of every aggregation created by the export methods, so all exported
        /// elements end up directly under this one storey.
        /// </summary>
        private static IIfcBuildingStorey ifcBuildingStorey;
        /// <summary>
        /// World context holding the world coordinate system. CreateSite and CreateBuilding reuse
        /// its WorldCoordinateSystem as their relative placement.
        /// </summary>
        private static IIfcGeometricRepresentationContext parentContext;
        /// <summary>
        /// The "Body" model-view sub-context. CreateSite reads its ParentContext, so
        /// CreateGlobalContext must have set it first.
        /// </summary>
        private static IIfcGeometricRepresentationSubContext ifcGeometricRepresentationSubContext;
        /// <summary>
        /// Numeric suffix for proxy names, post-incremented once per proxy. Because it is static,
        /// the count carries across instances.
        /// </summary>
        private static int objectCouter = 0;

        /// <summary>
        /// Maps each wall made by ExportStraightWall to its normalised plan direction. ExportDoor
        /// and ExportWindow index it with the wall they find, so a wall not in the map makes the
        /// indexer throw KeyNotFoundException. A null wall makes it throw ArgumentNullException.
        /// </summary>
        private Dictionary<IIfcWall, Priteza.Geom3D.Vector3D> m_wallDirection;
        
        /// <summary>
        /// Builds the spatial skeleton in a single transaction, because the store accepts changes
        /// only inside an open transaction. The call order matters: AddHistory reads the project's
        /// owner history, so the project must exist first. CreateSite reads the sub-context that
        /// CreateGlobalContext makes. CreateBuilding places itself relative to the site, and
        /// CreateBuildingStorey relative to the building.
        /// </summary>
        public IfcExporter()
		{
            m_wallDirection = new Dictionary<IIfcWall, Priteza.Geom3D.Vector3D>();
            // These credentials carry no names. AddHistory later dereferences the project's
            // OwnerHistory, its OwningUser and its OwningApplication without checks, so it depends
            // on the store having created them for the new project.
            var credentials = new XbimEditorCredentials();

            // IFC4 schema, held in memory only. Nothing reaches disk until SaveAs.
            m_ifcModel = IfcStore.Create(credentials, XbimSchemaVersion.Ifc4, XbimStoreType.InMemoryModel);
            using (ITransaction txn = m_ifcModel.BeginTransaction("Initialise Model"))
            {
                AddHeader();
                m_project = m_ifcModel.Instances.New<IfcProject>();
                // A fresh Guid, assigned to the IFC GlobalId, so every run yields a new project
                // identity.
                m_project.GlobalId = Guid.NewGuid();
                m_project.Name = System.IO.Path.GetFileNameWithoutExtension(m_fileName);
                m_project.Description = m_project.Name + "_Description";
                // Must follow the project creation above, because it edits the owner history that
                // the store attached to m_project.
                AddHistory();
                // Runs before CreateSite, which takes its placement and its representation context
                // from the contexts created here.
                CreateGlobalContext();
                CreateSite();
                // Sets the project's units. Millimetre lengths make the wall, door and opening
                // sizes below read as millimetres.
                CreateUnits();
                CreateBuilding();
                CreateBuildingStorey();

                // One commit for the whole skeleton. Any helper that swallowed an exception still
                // has its partial result committed here.
                txn.Commit();
            }
        }

        /// <summary>
        /// Creates the wall in its own transaction and records its direction. It then opens a
        /// second transaction that aggregates the wall under the storey. The returned GlobalId
        /// string is what ExportDoor and ExportWindow take as parentGlobalId.
        /// </summary>
        public string ExportStraightWall(Priteza.Geom2D.Point2D centerPoint, double length, double width, double height, Priteza.Geom3D.Vector3D direction,double mountingHeight = 0)
        {
            // Drops the Z component before normalising, so the wall always runs horizontally. For
            // example, a direction of (3, 4, 7) becomes (0.6, 0.8, 0).
            XbimVector3D directionNormalized = new XbimVector3D(direction.X, direction.Y, 0).Normalized();
            // Called outside any transaction, because CreateWall opens and commits its own.
            IfcWallStandardCase wall = CreateWall(m_ifcModel, centerPoint, length, width, height, directionNormalized, mountingHeight);


            // Stores a copy of the normalised vector keyed by the new wall object. The wall is
            // new, so Add never meets a duplicate key here.
            m_wallDirection.Add(wall, new Priteza.Geom3D.Vector3D(directionNormalized.X, directionNormalized.Y, directionNormalized.Z));

            using (ITransaction txn = m_ifcModel.BeginTransaction("Add Wall"))
            {
                IIfcRelAggregates relProjectDecomposition = default(IIfcRelAggregates);
                // Places the wall in the storey through an aggregation relationship. Errors inside
                // the helper are swallowed, so a failure leaves the wall without a spatial parent
                // rather than throwing.
                CreateIfcRelAggregates(globalId: Guid.NewGuid().ToString(), relName: "StructureToElements",
                                       relDescription: "Elements contained in the structure",
                            relatingObject: ifcBuildingStorey, relatedObjects: new IfcWallStandardCase[] { wall },
                            relAggregates: out relProjectDecomposition);

                txn.Commit();
            }
            // Converts the IFC GlobalId to text. Pass it unchanged to the door and window methods.
            return wall.GlobalId.ToString();
        }

        /// <summary>
        /// Looks up the host wall by GlobalId and builds the opening and the door, each in its own
        /// transaction. It then aggregates the door under the storey. If no wall matches,
        /// FirstOrDefault yields null and the dictionary lookup in the next step throws
        /// ArgumentNullException.
        /// </summary>
        public string ExportDoor(string parentGlobalId, Priteza.Geom2D.Point2D centerPoint, double depth, double width, double height, double mountingHeight = 0)
        {
            IIfcWall wall = m_ifcModel.Instances.OfType<IIfcWall>().FirstOrDefault(x => x.GlobalId == parentGlobalId);
            
            // The insert point's Z is the base of the extrusion, and the door solid grows upward
            // from it by height, so mountingHeight acts as the height of the door's centre. For
            // example, a door 2100 high with mountingHeight 1050 has its base at 0 and its top at
            // 2100. X and Y are used unchanged as the plan centre.
            var door = CreateDoor(m_ifcModel, wall, width, height, depth, new double[] { centerPoint.X, centerPoint.Y, mountingHeight - height / 2.0 }, m_wallDirection[wall]);

            using (ITransaction txn = m_ifcModel.BeginTransaction("Add Wall"))
            {
                IIfcRelAggregates relProjectDecomposition = default(IIfcRelAggregates);
                // The door goes under the storey, not under the wall. Its link to the wall runs
                // only through the fill and void relationships made in CreateDoor and
                // CreateOpeningAgnostic.
                CreateIfcRelAggregates(relName: "StructureToElements",
                                       relDescription: "Elements contained in the structure",
                            relAggregates: out relProjectDecomposition,
                            globalId: Guid.NewGuid().ToString(),
                            relatingObject: ifcBuildingStorey, relatedObjects: new IIfcDoor[] { door });

                txn.Commit();
            }
            // Returns the new door's GlobalId, so the caller can reference the door later.
            return door.GlobalId.ToString();
        }

        /// <summary>
        /// Same flow as ExportDoor, with a window element. Again the wall direction lookup throws
        /// when parentGlobalId matches no exported wall.
        /// </summary>
        public string ExportWindow(string parentGlobalId, Priteza.Geom2D.Point2D centerPoint, double depth, double width, double height, double mountingHeight = 0)
        {
            IIfcWall wall = m_ifcModel.Instances.OfType<IIfcWall>().FirstOrDefault(x => x.GlobalId == parentGlobalId);

            // As for doors, the Z passed down is mountingHeight minus half the height. For
            // example, a 1200 high window with mountingHeight 1500 spans 900 to 2100.
            var window = CreateWindow(m_ifcModel, wall, width, height, depth, new double[] { centerPoint.X, centerPoint.Y, mountingHeight - height/2.0 }, m_wallDirection[wall]);

            using (ITransaction txn = m_ifcModel.BeginTransaction("Add Window"))
            {
                IIfcRelAggregates relProjectDecomposition = default(IIfcRelAggregates);
                // Aggregates the window under the storey, like the door.
                CreateIfcRelAggregates(relName: "StructureToElements",
                                       relDescription: "Elements contained in the structure",
                            relAggregates: out relProjectDecomposition,
                            globalId: Guid.NewGuid().ToString(),
                            relatingObject: ifcBuildingStorey, relatedObjects: new IIfcWindow[] { window });

                txn.Commit();
            }
            // Returns the new window's GlobalId.
            return window.GlobalId.ToString();
        }

        /// <summary>
        /// Serialises the whole store in the IFC STEP text format selected by StorageType.Ifc to
        /// the given path. The file includes every element exported so far.
        /// </summary>
        public void SaveAs(string path)
        {
            try
            {
                // Failures are written to the console and then rethrown to the caller.
                m_ifcModel.SaveAs(path, StorageType.Ifc);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Standalone variant that builds a building at the origin inside its own transaction. It
        /// attaches the building to the first project found, and the null-conditional call skips
        /// attachment when the store has no project. It does not touch the static spatial fields.
        /// </summary>
        private static IfcBuilding CreateBuilding(IfcStore model, string name)
        {

            using (var txn = model.BeginTransaction("Create Building"))
            {
                var building = model.Instances.New<IfcBuilding>();
                building.Name = name;
                // ELEMENT composition marks this building as a complete one, not a part of a
                // complex.
                building.CompositionType = IfcElementCompositionEnum.ELEMENT;

                //create and set location
                var loc = model.Instances.New<IfcLocalPlacement>();
                building.ObjectPlacement = loc;
                var ax3d = model.Instances.New<IfcAxis2Placement3D>();
                loc.RelativePlacement = ax3d;
                // The building sits at the origin with default axes, so its local frame equals its
                // parent's.
                ax3d.Location = model.Instances.New<IfcCartesianPoint>(p => p.SetXYZ(0, 0, 0));

                var prj = model.Instances.OfType<IfcProject>().FirstOrDefault();
                // With no project in the store, prj is null and the building stays unattached.
                prj?.AddBuilding(building);

                //commit changes
                txn.Commit();
                return building;
            }
        }

        /// <summary>
        /// Creates a separate in-memory IFC4 store with named credentials and a project initialised
        /// with the library's SI unit set. The store is returned to the caller and not stored in
        /// any static field.
        /// </summary>
        private static IfcStore CreateandInitModel(string projectName)
        {
            var credentials = new XbimEditorCredentials
            {
                ApplicationDevelopersName = "xBimTeam",
                ApplicationFullName = "Wall Application",
                ApplicationIdentifier = "Wall.exe",
                ApplicationVersion = "1.0",
                EditorsFamilyName = "Team",
                EditorsGivenName = "xBIM",
                EditorsOrganisationName = "xBimTeam"
            };

            // Creates the separate store; the static m_ifcModel is left untouched.
            var model = IfcStore.Create(credentials, XbimSchemaVersion.Ifc4, XbimStoreType.InMemoryModel);
            using (var txn = model.BeginTransaction("Initialise Model"))
            {
                var project = model.Instances.New<IfcProject>();
                // Initialize is passed the library's UK SI unit preset and run inside the same
                // transaction that creates the project.
                project.Initialize(ProjectUnits.SIUnitsUK);
                project.Name = projectName;
                txn.Commit();
            }
            return model;
        }

        /// <summary>
        /// Creates the opening first, which commits in its own transaction. It then builds the door
        /// in a second transaction: a width-by-depth rectangle extruded upward by height, placed at
        /// insertPoint with its local X along the wall. The door keeps the caller's depth, while
        /// its opening may be deeper to pass through the wall.
        /// </summary>
        private static IIfcDoor CreateDoor(IfcStore model,   IIfcWall wall, 
                             double width, double height, double depth, double[] insertPoint, Priteza.Geom3D.Vector3D wallDirection)
        {
            //new off factory
            var f = new Create(model);

            // Must run before the door transaction opens, because CreateOpeningAgnostic opens and
            // commits a transaction of its own.
            var openingElement = CreateOpeningAgnostic(model, wall, width, height, depth, insertPoint, wallDirection);
           

            using (var txn = model.BeginTransaction("Create Door"))
            {
                var door = f.Door(o => o.Name = "A Standard Door");
                
                door.ObjectType = "Door";
                door.PredefinedType = IfcDoorTypeEnum.DOOR;

                //pass in Building Element
                var relFills = f.RelFillsElement(relVoid =>
                {
                    relVoid.RelatedBuildingElement = door;
                    relVoid.RelatingOpeningElement = openingElement;
                });

                // With no Position set, the rectangle is centred on the local origin, so the door
                // is centred on insertPoint in plan.
                var rectProf = f.RectangleProfileDef(re =>
                {
                    re.ProfileType = IfcProfileTypeEnum.AREA;
                    //position of rectangle is known relative to its center
                });
                // XDim lies along local X, which the placement turns to the wall direction, so
                // width is measured along the wall. YDim (depth) lies across it.
                rectProf.XDim = width;
                rectProf.YDim = depth;

                //wall insertewall solid on. It is then extruded in the z direction to create the 3D body
                var body = f.ExtrudedAreaSolid(b =>
                {
                    b.Depth = height;
                    b.SweptArea = rectProf;
                    b.ExtrudedDirection = f.Direction(d => { d.DirectionRatios.Add(0); d.DirectionRatios.Add(0); d.DirectionRatios.Add(1); });

                });

                //create the insert point
                var point = f.CartesianPoint(c =>
                {
                    c.Coordinates.Add(insertPoint[0]);
                    c.Coordinates.Add(insertPoint[1]);
                    c.Coordinates.Add(insertPoint[2]);
                });

                //create the origin of  the wall as a seperate point
                var originAbsolute = f.CartesianPoint(c =>
                {
                    c.Coordinates.Add(0);
                    c.Coordinates.Add(0);
                    c.Coordinates.Add(0);
                });
                //define the placment of the 3D wall body relative to the parent box absolute placment
                body.Position = f.Axis2Placement3D(axis3D => axis3D.Location = originAbsolute);//relative to parent placment;

                //define the context within which this wall shape makes sense,
                // the context that already exists within the model can be used
                model.Instances.New<IfcGeometricRepresentationContext>();
                IIfcGeometricRepresentationContext modelContext = model.Instances.New<IfcGeometricRepresentationContext>();
                //the following line will overwrite the above 
                try
                {
                    // Picks the first sub-context of the first representation context the store
                    // yields. When either lookup finds nothing, a null reference or an empty
                    // sequence raises an exception, which is swallowed, and the context newly
                    // created just above is kept.
                    modelContext = model.Instances.OfType<IIfcGeometricRepresentationContext>().FirstOrDefault().HasSubContexts.First();
                }
                catch (Exception)
                {
                }

               var shape = f.ShapeRepresentation(sh =>
                {
                    sh.ContextOfItems = modelContext;
                    // This assigns "Body" to the context object itself, not just to this shape, so
                    // the change is visible to every representation using that context.
                    sh.ContextOfItems.ContextIdentifier = "Body";
                    sh.RepresentationIdentifier = "Body";
                    sh.RepresentationType = "SweptSolid";
                    sh.Items.Add(body);
                });

                // The product shape holds this single body representation.
                var prodShape = f.ProductDefinitionShape(re => re.Representations.Add(shape));

                door.Representation = prodShape;

                // The placement has no PlacementRelTo, so the door is positioned in world
                // coordinates, the same frame the wall's insert point uses.
                var loc = model.Instances.New<IfcLocalPlacement>();
                var ax3 = model.Instances.New<IfcAxis2Placement3D>();
                ax3.Location = (IfcCartesianPoint)point;
                ax3.RefDirection = model.Instances.New<IfcDirection>();
                // Local X follows the wall direction, so the door's width runs along the wall and
                // its depth across it.
                ax3.RefDirection.SetXYZ(wallDirection.X, wallDirection.Y, wallDirection.Z);
                ax3.Axis = model.Instances.New<IfcDirection>();
                // Z stays vertical, which keeps the upward extrusion upright.
                ax3.Axis.SetXYZ(0, 0, 1);


                loc.RelativePlacement = ax3;
                door.ObjectPlacement = loc;


                //commit changes
                txn.Commit();

                // Returns the door after its transaction commits.
                return door;
            }
        }

        /// <summary>
        /// Mirrors CreateDoor step for step, but builds a window with the WINDOW predefined type.
        /// The opening is created in its own committed transaction before this method's transaction
        /// begins.
        /// </summary>
        private static IIfcWindow CreateWindow(IfcStore model, IIfcWall wall, 
                           double width, double height, double depth, double[] insertPoint, Priteza.Geom3D.Vector3D wallDirection)
        {
            //new off factory
            var f = new Create(model);

            // The opening may be deeper than the window, because CreateOpeningAgnostic widens it
            // to at least the wall thickness.
            var openingElement = CreateOpeningAgnostic(model, wall, width, height, depth, insertPoint, wallDirection);


            using (var txn = model.BeginTransaction("Create Window"))
            {
                var window = f.Window(o => o.Name = "A Standard Window");

                window.ObjectType = "Window";
                window.PredefinedType = IfcWindowTypeEnum.WINDOW;

                //pass in Building Element
                var relFills = f.RelFillsElement(relVoid =>
                {
                    relVoid.RelatedBuildingElement = window;
                    relVoid.RelatingOpeningElement = openingElement;
                });

                var rectProf = f.RectangleProfileDef(re =>
                {
                    re.ProfileType = IfcProfileTypeEnum.AREA;
                    //position of rectangle is known relative to its center
                });
                // Width runs along the wall and depth across it, once the placement below has
                // turned local X to the wall direction.
                rectProf.XDim = width;
                rectProf.YDim = depth;

                //wall insertewall solid on. It is then extruded in the z direction to create the 3D body
                var body = f.ExtrudedAreaSolid(b =>
                {
                    b.Depth = height;
                    b.SweptArea = rectProf;
                    b.ExtrudedDirection = f.Direction(d => { d.DirectionRatios.Add(0); d.DirectionRatios.Add(0); d.DirectionRatios.Add(1); });

                });

                //create the insert point
                var point = f.CartesianPoint(c =>
                {
                    c.Coordinates.Add(insertPoint[0]);
                    c.Coordinates.Add(insertPoint[1]);
                    c.Coordinates.Add(insertPoint[2]);
                });

                //create the origin of  the wall as a seperate point
                var originAbsolute = f.CartesianPoint(c =>
                {
                    c.Coordinates.Add(0);
                    c.Coordinates.Add(0);
                    c.Coordinates.Add(0);
                });
                //define the placment of the 3D wall body relative to the parent box absolute placment
                body.Position = f.Axis2Placement3D(axis3D => axis3D.Location = originAbsolute);//relative to parent placment;

                //define the context within which this wall shape makes sense,
                // the context that already exists within the model can be used
                model.Instances.New<IfcGeometricRepresentationContext>();
                IIfcGeometricRepresentationContext modelContext = model.Instances.New<IfcGeometricRepresentationContext>();
                //the following line will overwrite the above 
                try
                {
                    // Context choice as in CreateDoor: the first sub-context found, or the context
                    // created just above when the lookup throws.
                    modelContext = model.Instances.OfType<IIfcGeometricRepresentationContext>().FirstOrDefault().HasSubContexts.First();
                }
                catch (Exception)
                {
                }

                var shape = f.ShapeRepresentation(sh =>
                {
                    sh.ContextOfItems = modelContext;
                    // Writes "Body" onto the shared context object, not just onto this shape.
                    sh.ContextOfItems.ContextIdentifier = "Body";
                    sh.RepresentationIdentifier = "Body";
                    sh.RepresentationType = "SweptSolid";
                    sh.Items.Add(body);
                });

                var prodShape = f.ProductDefinitionShape(re => re.Representations.Add(shape));

                window.Representation = prodShape;

                var loc = model.Instances.New<IfcLocalPlacement>();
                var ax3 = model.Instances.New<IfcAxis2Placement3D>();
                ax3.Location = (IfcCartesianPoint)point;
                ax3.RefDirection = model.Instances.New<IfcDirection>();
                // Orients the window's local X along the wall direction stored for the host wall.
                ax3.RefDirection.SetXYZ(wallDirection.X, wallDirection.Y, wallDirection.Z);
                ax3.Axis = model.Instances.New<IfcDirection>();
                ax3.Axis.SetXYZ(0, 0, 1);


                loc.RelativePlacement = ax3;
                // A world-frame placement with no PlacementRelTo, the same as doors and openings.
                window.ObjectPlacement = loc;


                //commit changes
                txn.Commit();

                return window;
            }
        }

        /// <summary>
        /// Reads the wall's offset from its reference line, treating the material as a layer set
        /// usage. It returns 100 when there is no usage or no value, or when a
        /// NullReferenceException occurs. Walls made by CreateWall carry 150. A material of another
        /// kind makes the explicit cast throw InvalidCastException, which is not caught here.
        /// </summary>
        private static double GetMaterialOffset(IIfcObject ifcElement)
        {
            try
            {
                return (((IIfcMaterialLayerSetUsage)ifcElement.Material) != null && ((IIfcMaterialLayerSetUsage)ifcElement.Material).OffsetFromReferenceLine.Value != null) ? Convert.ToDouble(((IIfcMaterialLayerSetUsage)ifcElement.Material).OffsetFromReferenceLine.Value) : 100; //millimeter
            }
            catch (NullReferenceException ex)
            {
                // Reached when Material or the offset chain is null while the value is being read.
                return 100;
            }
        }

        private static double GetWallThickness(IIfcWall wall)
        {
            // The wall body profile's YDim is the thickness across the wall; without one the
            // material offset is used.
            var profile = wall.Representation?.Representations
                .SelectMany(r => r.Items).OfType<IIfcExtrudedAreaSolid>()
                .Select(s => s.SweptArea).OfType<IIfcRectangleProfileDef>().FirstOrDefault();
            // The null-conditional chain yields null when the wall has no representation, and then
            // the material offset is used. For example, a wall exported with width 240 gives a
            // profile YDim of 240, so the thickness is 240.
            return profile != null ? (double)profile.YDim.Value : GetMaterialOffset(wall);
        }

        /// <summary>
        /// Creates an opening element that voids the given wall, in its own transaction. The
        /// opening is a box: width along the wall, depth across it and height upward from
        /// insertPoint. It is placed in world coordinates with its local X along wallDirection.
        /// Doors and windows then fill this opening.
        /// </summary>
        private static IIfcOpeningElement CreateOpeningAgnostic(IfcStore model,
                          IIfcWall wall, double width, double height, double depth, double[] insertPoint, Priteza.Geom3D.Vector3D wallDirection)
        {
            //new off factory
            var f = new Create(model);

            // The opening is at least as deep as the wall is thick, so it cuts through the wall,
            // and deeper when the caller's depth is larger.
            depth = Math.Max(depth, GetWallThickness(wall)); //millimeter

            // Opens and commits its own transaction, so callers must call this method while no
            // other transaction is open, as CreateDoor and CreateWindow do.
            using (var txn = model.BeginTransaction("Create Opening"))
            {
                var opening = f.OpeningElement(o => o.Name = "A Standard Opening Element");

                opening.ObjectType = "Opening";
                opening.PredefinedType = IfcOpeningElementTypeEnum.OPENING;

                //pass in Building Element
                var relVoids = f.RelVoidsElement(relVoid =>
                {
                    relVoid.RelatingBuildingElement = wall;
                    relVoid.RelatedOpeningElement = opening;
                });


                var rectProf = f.RectangleProfileDef(re => {re.ProfileType = IfcProfileTypeEnum.AREA;
                    //position of rectangle is known relative to its center
                });
                rectProf.XDim = width;
                // For example, a 100 deep door in a wall of thickness 240 gets a 240 deep opening.
                // The rectangle is centred on the origin, so it spans -120 to 120 across the axis,
                // the same band as the wall body when insertPoint lies on the wall's axis.
                rectProf.YDim = depth;

                //wall insertewall solid on. It is then extruded in the z direction to create the 3D body
                var body = f.ExtrudedAreaSolid(b =>
                {
                    // The opening rises by the same height as the door or window that fills it.
                    b.Depth = height;
                    b.SweptArea = rectProf;
                    b.ExtrudedDirection = f.Direction(d => { d.DirectionRatios.Add(0); d.DirectionRatios.Add(0); d.DirectionRatios.Add(1); });

                });

                //create the insert point
                var point = f.CartesianPoint(c =>
                {
                    c.Coordinates.Add(insertPoint[0]);
                    c.Coordinates.Add(insertPoint[1]);
                    c.Coordinates.Add(insertPoint[2]);
                });

                //create the origin of  the wall as a seperate point
                var originAbsolute = f.CartesianPoint(c =>
                {
                    c.Coordinates.Add(0);
                    c.Coordinates.Add(0);
                    c.Coordinates.Add(0);
                });
                //define the placment of the 3D wall body relative to the parent box absolute placment
                body.Position = f.Axis2Placement3D(axis3D => axis3D.Location = originAbsolute);//relative to parent placment;

                //define the context within which this wall shape makes sense,
                // the context that already exists within the model can be used
                model.Instances.New<IfcGeometricRepresentationContext>();
                IIfcGeometricRepresentationContext modelContext = model.Instances.New<IfcGeometricRepresentationContext>();
                //the following line will overwrite the above 
                try
                {
                    var model3 = model.Instances.OfType<IIfcGeometricRepresentationContext>().FirstOrDefault().HasSubContexts.First();
                    // Same context lookup as in CreateDoor: the first sub-context found, with any
                    // exception swallowed so that the new context stays in use.
                    modelContext = model3;
                }
                catch (Exception)
                {
                    
                }

                var shape = f.ShapeRepresentation(sh =>
                {
                    sh.ContextOfItems = modelContext;
                    // Writes "Body" onto the shared context object itself.
                    sh.ContextOfItems.ContextIdentifier = "Body";
                    sh.RepresentationIdentifier = "Body";
                    sh.RepresentationType = "SweptSolid";
                    sh.Items.Add(body);
                });

                var prodShape = f.ProductDefinitionShape(re => re.Representations.Add(shape));

                opening.Representation = prodShape;

                var loc = model.Instances.New<IfcLocalPlacement>();
                var ax3 = model.Instances.New<IfcAxis2Placement3D>();
                ax3.Location = (IfcCartesianPoint)point;
                ax3.RefDirection = model.Instances.New<IfcDirection>();
                // Aligns the opening's width with the wall direction, so the cut runs along the
                // wall.
                ax3.RefDirection.SetXYZ(wallDirection.X, wallDirection.Y, wallDirection.Z);
                ax3.Axis = model.Instances.New<IfcDirection>();
                ax3.Axis.SetXYZ(0, 0, 1);


                loc.RelativePlacement = ax3;
                // World-frame placement matching the filling element, so the opening and the door
                // or window coincide.
                opening.ObjectPlacement = loc;


                //commit changes
                txn.Commit();

                // Returns the opening after its transaction commits.
                return opening;
            }
        }

        /// <summary>
        /// Builds a wall of standard case in its own transaction. The body is a length-by-width
        /// rectangle extruded upward by height, starting at the wall's start point. The wall also
        /// gets an axis polyline, a material layer set usage and a presentation layer. The start
        /// point is the given centre moved back by half the length along the normalised direction.
        /// </summary>
        private static IfcWallStandardCase CreateWall(IfcStore model, Priteza.Geom2D.Point2D centerPoint,
         double length, double width, double height, XbimVector3D direction, double mountingHeight = 0)
        {
            using (ITransaction txn = model.BeginTransaction("Create Wall"))
            {
                IfcWallStandardCase wall = model.Instances.New<IfcWallStandardCase>();
                wall.Name = "A Standard rectangular wall";

                var rectProf = model.Instances.New<IfcRectangleProfileDef>();
                rectProf.ProfileType = IfcProfileTypeEnum.AREA;
                // XDim is the length along local X and YDim is the width across it.
                // GetWallThickness later reads YDim back as the wall thickness.
                rectProf.XDim = length;
                rectProf.YDim = width;
                IfcCartesianPoint profileLocationPoint = model.Instances.New<IfcCartesianPoint>();
                // Moves the profile centre to (length/2, 0), so the rectangle covers 0 to length
                // along X and -width/2 to width/2 across. The wall thus starts at its placement
                // origin and is centred on its axis.
                profileLocationPoint.SetXY(length / 2.0, 0.0);
                rectProf.Position = model.Instances.New<IfcAxis2Placement2D>();
                rectProf.Position.Location = profileLocationPoint;

                IfcExtrudedAreaSolid body = model.Instances.New<IfcExtrudedAreaSolid>();
                body.Depth = height;
                body.SweptArea = rectProf;
                body.ExtrudedDirection = model.Instances.New<IfcDirection>();
                // Extrudes straight up by height from the placement's Z, which is mountingHeight.
                body.ExtrudedDirection.SetXYZ(0, 0, 1);

                IfcCartesianPoint insertPoint = model.Instances.New<IfcCartesianPoint>();
                // For example, centre (5000, 0), length 4000 and direction (1, 0) give the point
                // (3000, 0, mountingHeight). The wall then spans 3000 to 7000 along X.
                insertPoint.SetXYZ(centerPoint.X - direction.X * length / 2.0, centerPoint.Y - direction.Y * length / 2.0, mountingHeight);

                IfcCartesianPoint originAbsolute = model.Instances.New<IfcCartesianPoint>();
                originAbsolute.SetXYZ(0, 0, 0);

                body.Position = model.Instances.New<IfcAxis2Placement3D>();
                body.Position.Location = originAbsolute;

                IfcShapeRepresentation shape = model.Instances.New<IfcShapeRepresentation>();
                // Takes the first representation context of its concrete type from the store,
                // unlike doors and openings, which search for a sub-context. Both the body and the
                // axis representations use it.
                var modelContext = model.Instances.OfType<IfcGeometricRepresentationContext>().FirstOrDefault();
                shape.ContextOfItems = modelContext;
                shape.RepresentationType = "SweptSolid";
                shape.RepresentationIdentifier = "Body";
                shape.Items.Add(body);

                IfcProductDefinitionShape prodDefShape = model.Instances.New<IfcProductDefinitionShape>();
                prodDefShape.Representations.Add(shape);
                // Assigns the product shape, which holds the body now; the axis representation is
                // added near the end of this method.
                wall.Representation = prodDefShape;

                IfcLocalPlacement locPlacement = model.Instances.New<IfcLocalPlacement>();
                IfcAxis2Placement3D axis2Placement = model.Instances.New<IfcAxis2Placement3D>();
                axis2Placement.Location = insertPoint;
                axis2Placement.RefDirection = model.Instances.New<IfcDirection>();
                // Local X is the wall direction, from the wall's start (the placement), as the
                // Axis polyline below (0,0)-(length,0) and the importer read it; the profile's
                // XDim (length) runs along it from 0 to length, the width (YDim) lies across it.
                axis2Placement.RefDirection.SetXYZ(direction.X, direction.Y, 0);
                axis2Placement.Axis = model.Instances.New<IfcDirection>();
                // Z stays vertical, so the extrusion and the layer set direction stay upright.
                axis2Placement.Axis.SetXYZ(0, 0, 1);
                locPlacement.RelativePlacement = axis2Placement;
                wall.ObjectPlacement = locPlacement;

                //material layer set usage of the wall
                IfcMaterialLayerSetUsage materialLayerSetUsage = model.Instances.New<IfcMaterialLayerSetUsage>();
                IfcMaterialLayerSet materialLayerSet = model.Instances.New<IfcMaterialLayerSet>();
                IfcMaterialLayer materialLayer = model.Instances.New<IfcMaterialLayer>();
                // The layer thickness is a fixed 10, whatever the wall width passed in.
                materialLayer.LayerThickness = 10.0;
                materialLayerSet.MaterialLayers.Add(materialLayer);
                materialLayerSetUsage.ForLayerSet = materialLayerSet;
                // AXIS2 measures the layers across the wall along its local Y, and NEGATIVE runs
                // them toward negative Y.
                materialLayerSetUsage.LayerSetDirection = IfcLayerSetDirectionEnum.AXIS2;
                materialLayerSetUsage.DirectionSense = IfcDirectionSenseEnum.NEGATIVE;
                // GetWallThickness falls back to this offset as the opening depth only for a wall
                // body without a rectangle profile; see CreateOpeningAgnostic.
                materialLayerSetUsage.OffsetFromReferenceLine = 150.0; //millimeter

                IfcMaterial material = model.Instances.New<IfcMaterial>();
                material.Name = "some material";
                IfcRelAssociatesMaterial materialAssoc = model.Instances.New<IfcRelAssociatesMaterial>();
                materialAssoc.RelatingMaterial = material;
                materialAssoc.RelatedObjects.Add(wall);
                // Only this last assignment holds: the wall's material becomes the layer set
                // usage, which is the kind GetMaterialOffset casts to.
                materialAssoc.RelatingMaterial = materialLayerSetUsage;

                IfcPresentationLayerAssignment presLayerAssignment = model.Instances.New<IfcPresentationLayerAssignment>();
                presLayerAssignment.Name = "some ifcPresentationLayerAssignment";
                // Puts the body representation on a named presentation layer.
                presLayerAssignment.AssignedItems.Add(shape);

                //axis representation of the wall
                IfcPolyline axisLine = model.Instances.New<IfcPolyline>();
                IfcCartesianPoint axisStart = model.Instances.New<IfcCartesianPoint>();
                axisStart.SetXY(0.0, 0.0);
                IfcCartesianPoint axisEnd = model.Instances.New<IfcCartesianPoint>();
                // The axis runs from the placement origin to length along local X, matching the
                // body's span.
                axisEnd.SetXY(length, 0.0);
                axisLine.Points.Add(axisStart);
                axisLine.Points.Add(axisEnd);

                IfcShapeRepresentation axisShape = model.Instances.New<IfcShapeRepresentation>();
                axisShape.ContextOfItems = modelContext;
                axisShape.RepresentationIdentifier = "Axis";
                axisShape.RepresentationType = "Curve2D";
                axisShape.Items.Add(axisLine);
                // The product shape now holds two representations: Body first, then Axis.
                prodDefShape.Representations.Add(axisShape);

                txn.Commit();
                // Returns the wall once its transaction has committed.
                return wall;
            }
        }

        /// <summary>
        /// Attaches a sample element quantity and a sample property set to a wall in one
        /// transaction. Both helpers create instances without opening a transaction, so they depend
        /// on the one opened here.
        /// </summary>
        private static void AddPropertiesToWall(IfcStore model, IfcWallStandardCase wall)
        {
            using (ITransaction txn = model.BeginTransaction("Create Wall"))
            {
                CreateElementQuantity(model, wall);
                CreateSimpleProperty(model, wall);
                txn.Commit();
            }
        }

        /// <summary>
        /// Builds one property set of ten sample properties, each of a different IFC property kind,
        /// and links it to the wall through a defines-by-properties relationship. It must run
        /// inside an open transaction.
        /// </summary>
        private static void CreateSimpleProperty(IfcStore model, IfcWallStandardCase wall)
        {
            var ifcPropertySingleValue = model.Instances.New<IfcPropertySingleValue>(psv =>
            {
                psv.Name = "IfcPropertySingleValue:Time";
                psv.Description = "";
                // A time value of 150 in seconds, given by the SI unit attached to this property.
                psv.NominalValue = new IfcTimeMeasure(150.0);
                psv.Unit = model.Instances.New<IfcSIUnit>(siu =>
                {
                    siu.UnitType = IfcUnitEnum.TIMEUNIT;
                    siu.Name = IfcSIUnitName.SECOND;
                });
            });

            var ifcPropertyBoundedValue = model.Instances.New<IfcPropertyBoundedValue>(pbv =>
            {
                pbv.Name = "IfcPropertyBoundedValue:Mass";
                pbv.Description = "";
                // The bounds use kilograms, the kilo prefix on gram.
                pbv.UpperBoundValue = new IfcMassMeasure(5000.0);
                pbv.LowerBoundValue = new IfcMassMeasure(1000.0);
                pbv.Unit = model.Instances.New<IfcSIUnit>(siu =>
                {
                    siu.UnitType = IfcUnitEnum.MASSUNIT;
                    siu.Name = IfcSIUnitName.GRAM;
                    siu.Prefix = IfcSIPrefix.KILO;
                });
            });

            // Entries pair by position with the defined values below, so both lists hold six
            // values. For example, the defining value 400 maps to the defined value 46.
            var definingValues = new List<IfcReal> { new IfcReal(100.0), new IfcReal(200.0), new IfcReal(400.0), new IfcReal(800.0), new IfcReal(1600.0), new IfcReal(3200.0) };
            var definedValues = new List<IfcReal> { new IfcReal(20.0), new IfcReal(42.0), new IfcReal(46.0), new IfcReal(56.0), new IfcReal(60.0), new IfcReal(65.0) };

            var ifcPropertyTableValue = model.Instances.New<IfcPropertyTableValue>(ptv =>
            {
                ptv.Name = "IfcPropertyTableValue:Sound";
                foreach (var definingValue in definingValues)
                {
                    ptv.DefiningValues.Add(definingValue);
                }
                foreach (var definedValue in definedValues)
                {
                    ptv.DefinedValues.Add(definedValue);
                }
                // A context-dependent unit with every dimensional exponent at zero, which makes it
                // dimensionless.
                ptv.DefinedUnit = model.Instances.New<IfcContextDependentUnit>(cd =>
                {
                    cd.Dimensions = model.Instances.New<IfcDimensionalExponents>(de =>
                    {
                        de.LengthExponent = 0;
                        de.MassExponent = 0;
                        de.TimeExponent = 0;
                        de.ElectricCurrentExponent = 0;
                        de.ThermodynamicTemperatureExponent = 0;
                        de.AmountOfSubstanceExponent = 0;
                        de.LuminousIntensityExponent = 0;
                    });
                    cd.UnitType = IfcUnitEnum.FREQUENCYUNIT;
                    cd.Name = "dB";
                });
            });

            var listValues = new List<IfcLabel> { new IfcLabel("Red"), new IfcLabel("Green"), new IfcLabel("Blue"), new IfcLabel("Pink"), new IfcLabel("White"), new IfcLabel("Black") };

            // Holds the six colour labels in list order.
            var ifcPropertyListValue = model.Instances.New<IfcPropertyListValue>(plv =>
            {
                plv.Name = "IfcPropertyListValue:Colours";
                foreach (var listValue in listValues)
                {
                    plv.ListValues.Add(listValue);
                }
            });

            var ifcMaterial = model.Instances.New<IfcMaterial>(mat =>
            {
                mat.Name = "Brick";
            });

            // Property that points at the Brick material created above.
            var ifcPrValueMaterial = model.Instances.New<IfcPropertyReferenceValue>(prv =>
            {
                prv.Name = "IfcPropertyReferenceValue:Material";
                prv.PropertyReference = ifcMaterial;
            });

            var materialList = model.Instances.New<IfcMaterialList>(ml =>
            {
                ml.Materials.Add(ifcMaterial);
                ml.Materials.Add(model.Instances.New<IfcMaterial>(mat => { mat.Name = "Cavity"; }));
                ml.Materials.Add(model.Instances.New<IfcMaterial>(mat => { mat.Name = "Block"; }));
            });

            // A layer of that Brick material, 100 thick, referenced by the next property.
            var ifcMaterialLayer = model.Instances.New<IfcMaterialLayer>(ml =>
            {
                ml.Material = ifcMaterial;
                ml.LayerThickness = 100.0; //millimeter
            });

            var ifcPrValueMatLayer = model.Instances.New<IfcPropertyReferenceValue>(prv =>
            {
                prv.Name = "IfcPropertyReferenceValue:MaterialLayer";
                prv.PropertyReference = ifcMaterialLayer;
            });

            var ifcDocumentReference = model.Instances.New<IfcDocumentReference>(dr =>
            {
                dr.Name = "Document";
                dr.Location = "c://Documents//TheDoc.Txt";
            });

            var ifcPrValueRef = model.Instances.New<IfcPropertyReferenceValue>(prv =>
            {
                prv.Name = "IfcPropertyReferenceValue:Document";
                prv.PropertyReference = ifcDocumentReference;
            });

            var ifcTimeSeries = model.Instances.New<IfcRegularTimeSeries>(ts =>
            {
                ts.Name = "Regular Time Series";
                ts.Description = "Time series of events";
                ts.StartTime = new IfcDateTime("2015-02-14T12:01:01");
                ts.EndTime = new IfcDateTime("2015-05-15T12:01:01");
                ts.TimeSeriesDataType = IfcTimeSeriesDataTypeEnum.CONTINUOUS;
                ts.DataOrigin = IfcDataOriginEnum.MEASURED;
                ts.TimeStep = 60 * 60 * 24 * 7; // 1 week in seconds
            });

            // Links the regular time series above into the property set.
            var ifcPrValueTimeSeries = model.Instances.New<IfcPropertyReferenceValue>(prv =>
            {
                prv.Name = "IfcPropertyReferenceValue:TimeSeries";
                prv.PropertyReference = ifcTimeSeries;
            });

            var ifcAddress = model.Instances.New<IfcPostalAddress>(addr =>
            {
                addr.InternalLocation = "Room 101";
                addr.AddressLines.AddRange(new[] { new IfcLabel("1 Sample Lane"), new IfcLabel("Sampleton") });
                addr.Town = "Exampleville";
                addr.PostalCode = "AB1 2CD";
            });

            // Reference property pointing at the postal address entity.
            var ifcPrValueAddress = model.Instances.New<IfcPropertyReferenceValue>(prv =>
            {
                prv.Name = "IfcPropertyReferenceValue:Address";
                prv.PropertyReference = ifcAddress;
            });

            var ifcTelecomAddress = model.Instances.New<IfcTelecomAddress>(addr =>
            {
                addr.TelephoneNumbers.Add(new IfcLabel("00000 0000000"));
                addr.ElectronicMailAddresses.Add(new IfcLabel("info@sample.example"));
            });

            // Reference property pointing at the telecom address entity.
            var ifcPrValueTelecom = model.Instances.New<IfcPropertyReferenceValue>(prv =>
            {
                prv.Name = "IfcPropertyReferenceValue:Telecom";
                prv.PropertyReference = ifcTelecomAddress;
            });

            // Collects all ten reference and value properties created above, in this order.
            var ifcPropertySet = model.Instances.New<IfcPropertySet>(ps =>
            {
                ps.Name = "Test:IfcPropertySet";
                ps.Description = "Property Set";
                ps.HasProperties.Add(ifcPropertySingleValue);
                ps.HasProperties.Add(ifcPropertyBoundedValue);
                ps.HasProperties.Add(ifcPropertyTableValue);
                ps.HasProperties.Add(ifcPropertyListValue);
                ps.HasProperties.Add(ifcPrValueMaterial);
                ps.HasProperties.Add(ifcPrValueMatLayer);
                ps.HasProperties.Add(ifcPrValueRef);
                ps.HasProperties.Add(ifcPrValueTimeSeries);
                ps.HasProperties.Add(ifcPrValueAddress);
                ps.HasProperties.Add(ifcPrValueTelecom);
            });

            // A defines-by-properties relationship that links the property set to the wall.
            model.Instances.New<IfcRelDefinesByProperties>(rdbp =>
            {
                rdbp.Name = "Property Association";
                rdbp.Description = "IfcPropertySet associated to wall";
                rdbp.RelatedObjects.Add(wall);
                rdbp.RelatingPropertyDefinition = ifcPropertySet;
            });
        }

        /// <summary>
        /// Builds an element quantity with three sample quantities, each using a different kind of
        /// unit, and links it to the wall. It must run inside an open transaction.
        /// </summary>
        private static void CreateElementQuantity(IfcStore model, IfcWallStandardCase wall)
        {
            var ifcQuantityArea = model.Instances.New<IfcQuantityLength>(qa =>
            {
                qa.Name = "IfcQuantityArea:Area";
                qa.Description = "";
                qa.Unit = model.Instances.New<IfcSIUnit>(siu =>
                {
                    siu.UnitType = IfcUnitEnum.LENGTHUNIT;
                    siu.Prefix = IfcSIPrefix.MILLI;
                    siu.Name = IfcSIUnitName.METRE;
                });
                // The value is 100 in the millimetre unit attached above.
                qa.LengthValue = 100.0;
            });

            // A custom length unit, given length exponent 1 so it counts as a length.
            var ifcContextDependentUnit = model.Instances.New<IfcContextDependentUnit>(cd =>
            {
                cd.Dimensions = model.Instances.New<IfcDimensionalExponents>(de =>
                {
                    de.LengthExponent = 1;
                    de.MassExponent = 0;
                    de.TimeExponent = 0;
                    de.ElectricCurrentExponent = 0;
                    de.ThermodynamicTemperatureExponent = 0;
                    de.AmountOfSubstanceExponent = 0;
                    de.LuminousIntensityExponent = 0;
                });
                cd.UnitType = IfcUnitEnum.LENGTHUNIT;
                cd.Name = "Elephants";
            });

            var ifcQuantityCount = model.Instances.New<IfcQuantityCount>(qc =>
            {
                qc.Name = "IfcQuantityCount:Elephant";
                // A count of 12 expressed in the custom unit above.
                qc.CountValue = 12.0;
                qc.Unit = ifcContextDependentUnit;
            });

            var ifcConversionBasedUnit = model.Instances.New<IfcConversionBasedUnit>(cbu =>
            {
                cbu.ConversionFactor = model.Instances.New<IfcMeasureWithUnit>(mu =>
                {
                    // One of these units equals 25.4 of the millimetre unit below.
                    mu.ValueComponent = new IfcRatioMeasure(25.4);
                    mu.UnitComponent = model.Instances.New<IfcSIUnit>(siu =>
                    {
                        siu.UnitType = IfcUnitEnum.LENGTHUNIT;
                        siu.Prefix = IfcSIPrefix.MILLI;
                        siu.Name = IfcSIUnitName.METRE;
                    });
                });
                cbu.Dimensions = model.Instances.New<IfcDimensionalExponents>(de =>
                {
                    de.LengthExponent = 1;
                    de.MassExponent = 0;
                    de.TimeExponent = 0;
                    de.ElectricCurrentExponent = 0;
                    de.ThermodynamicTemperatureExponent = 0;
                    de.AmountOfSubstanceExponent = 0;
                    de.LuminousIntensityExponent = 0;
                });
                cbu.UnitType = IfcUnitEnum.LENGTHUNIT;
                cbu.Name = "Inch";
            });

            var ifcQuantityLength = model.Instances.New<IfcQuantityLength>(qa =>
            {
                qa.Name = "IfcQuantityLength:Length";
                qa.Description = "";
                qa.Unit = ifcConversionBasedUnit;
                // With the 25.4 factor above, 24 of these units are 24 × 25.4 = 609.6 mm.
                qa.LengthValue = 24.0;
            });

            var ifcElementQuantity = model.Instances.New<IfcElementQuantity>(eq =>
            {
                eq.Name = "Test:IfcElementQuantity";
                eq.Description = "Measurement quantity";
                eq.Quantities.Add(ifcQuantityArea);
                eq.Quantities.Add(ifcQuantityCount);
                // Holds the three quantities in order: length, count, then the converted length.
                eq.Quantities.Add(ifcQuantityLength);
            });

            // Links the element quantity to the wall.
            model.Instances.New<IfcRelDefinesByProperties>(rdbp =>
            {
                rdbp.Name = "Area Association";
                rdbp.Description = "IfcElementQuantity associated to wall";
                rdbp.RelatedObjects.Add(wall);
                rdbp.RelatingPropertyDefinition = ifcElementQuantity;
            });
        }

        #region WriteIfcHeaders/Level/
        /// <summary>
        /// Fills the STEP header of the static store. It must run after the store exists, and it
        /// takes the header file name from m_fileName the same way the project name is derived.
        /// </summary>
        private static void AddHeader()
        {
            m_ifcModel.Header.FileDescription.Description.Add("ViewDefinition[CoordinationView_V2.0]");
            m_ifcModel.Header.FileDescription.ImplementationLevel = "2;1";
            m_ifcModel.Header.FileName.Name = System.IO.Path.GetFileNameWithoutExtension(m_fileName);
            m_ifcModel.Header.FileName.OriginatingSystem = "Priteza Gmbh";
        }
        #endregion

        /// <summary>
        /// Edits the owner history that the store gave the new project, rather than creating a new
        /// one. Every step dereferences without null checks, so a missing owning user, person or
        /// application throws inside the constructor's transaction. The application's developer is
        /// set to the owning user's organisation.
        /// </summary>
        private static void AddHistory()
        {
            ownerHistory = m_project.OwnerHistory;
            ownerHistory.State = IfcStateEnum.READWRITE;
            ownerHistory.ChangeAction = IfcChangeActionEnum.NOCHANGE;
            // Stamps the creation date with the local time at construction.
            ownerHistory.CreationDate = DateTime.Now;
            IIfcPersonAndOrganization owningUser = ownerHistory.OwningUser;
            IIfcPerson person = owningUser.ThePerson;
            person.FamilyName = "MyFamilyName";
            IIfcOrganization organization = owningUser.TheOrganization;
            IIfcApplication owningApplication = ownerHistory.OwningApplication;
            owningApplication.Version = Priteza.Framework.ProductVersionInfo.ProductVersion;
            owningApplication.ApplicationFullName = "PriteZaPremium";
            owningApplication.ApplicationIdentifier = "PriteZaPremium";
            // Reuses the owning user's organisation object as the application developer.
            owningApplication.ApplicationDeveloper = organization;
        }

        /// <summary>
        /// Creates one aggregation relationship from relatingObject to relatedObjects in the static
        /// store, with the shared owner history. Any exception is swallowed. If the instance cannot
        /// be created, relAggregates stays null. If a later step fails, for example Guid.Parse on a
        /// malformed string, the partly filled relationship is left in place. Callers must have a
        /// transaction open.
        /// </summary>
        private static void CreateIfcRelAggregates(
            string globalId,
         string relName, string relDescription,
         IIfcObjectDefinition relatingObject, IIfcObjectDefinition[] relatedObjects,
         out IIfcRelAggregates relAggregates)
        {
            relAggregates = null;
            try
            {
                relAggregates = m_ifcModel.Instances.New<IfcRelAggregates>();
                // Parses the text form back into a Guid. Every caller in this class passes
                // Guid.NewGuid().ToString(), which always parses.
                relAggregates.GlobalId = Guid.Parse(globalId);
                relAggregates.OwnerHistory = ownerHistory;
                relAggregates.Name = relName;
                relAggregates.Description = relDescription;
                relAggregates.RelatingObject = relatingObject;
                // Adds all related objects in array order to the single relationship.
                relAggregates.RelatedObjects.AddRange(relatedObjects);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates the 3D world context with its coordinate system and the "Body" model-view
        /// sub-context. Exceptions are swallowed, so a failure part-way leaves the later fields
        /// unset. It must run inside an open transaction.
        /// </summary>
        public static void CreateGlobalContext()
        {
            try
            {
                //create new geometric context in the current model
                parentContext = m_ifcModel.Instances.New<IfcGeometricRepresentationContext>();
                //create new sub context for model based 3D view
                ifcGeometricRepresentationSubContext = m_ifcModel.Instances.New<IfcGeometricRepresentationSubContext>();
                parentContext.ContextIdentifier = "Project";
                parentContext.ContextType = "Model";
                parentContext.CoordinateSpaceDimension = 3;
                // Sets the context's precision to 1e-7.
                parentContext.Precision = 1e-7;
                //origin
                IIfcCartesianPoint lPt;
                // A new double[3] is all zeros, so this creates the origin point.
                CreateIfcCartesianPoint(new double[3], out lPt);
                //TrueNorth
                IIfcDirection ifcDirectionTN = m_ifcModel.Instances.New<IfcDirection>();
                ifcDirectionTN.DirectionRatios.Add(1.0);
                ifcDirectionTN.DirectionRatios.Add(0.0);
                ifcDirectionTN.DirectionRatios.Add(0.0);
                //z Axis
                IIfcDirection ifcDirectionZ = m_ifcModel.Instances.New<IfcDirection>();
                ifcDirectionZ.DirectionRatios.Add(0.0);
                ifcDirectionZ.DirectionRatios.Add(0.0);
                ifcDirectionZ.DirectionRatios.Add(1.0);
                //placement
                IIfcAxis2Placement3D ifcAxis2Placement3D = m_ifcModel.Instances.New<IfcAxis2Placement3D>();
                ifcAxis2Placement3D.Location = lPt;
                ifcAxis2Placement3D.Axis = ifcDirectionZ;
                ifcAxis2Placement3D.RefDirection = ifcDirectionTN;
                // A right-handed world frame at the origin, with Z up and X as the reference
                // direction.
                parentContext.WorldCoordinateSystem = ifcAxis2Placement3D;

                ifcGeometricRepresentationSubContext.ContextIdentifier = "Body";
                ifcGeometricRepresentationSubContext.TargetView = IfcGeometricProjectionEnum.MODEL_VIEW;
                // Links the sub-context to the world context. CreateSite recovers parentContext
                // through this link.
                ifcGeometricRepresentationSubContext.ParentContext = parentContext;
                ifcGeometricRepresentationSubContext.ContextType = "Model";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Assigns the project's units: millimetre for length, kilogram for mass and radian for
        /// plane angle, plus volume and area units with the milli prefix. Exceptions are swallowed,
        /// which can leave the project without units.
        /// </summary>
        public static void CreateUnits()
        {
            try
            {
                IIfcUnitAssignment ifcUnitAssignment = m_ifcModel.Instances.New<IfcUnitAssignment>();
                IIfcSIUnit ifcSIUnit = m_ifcModel.Instances.New<IfcSIUnit>();
                ifcSIUnit.UnitType = IfcUnitEnum.LENGTHUNIT;
                ifcSIUnit.Prefix = IfcSIPrefix.MILLI;
                ifcSIUnit.Name = IfcSIUnitName.METRE;
                IIfcSIUnit masUnit = m_ifcModel.Instances.New<IfcSIUnit>();
                masUnit.UnitType = IfcUnitEnum.MASSUNIT;
                masUnit.Prefix = IfcSIPrefix.KILO;
                masUnit.Name = IfcSIUnitName.GRAM;
                IIfcSIUnit angleUnit = m_ifcModel.Instances.New<IfcSIUnit>();
                angleUnit.UnitType = IfcUnitEnum.PLANEANGLEUNIT;
                angleUnit.Name = IfcSIUnitName.RADIAN;
                IIfcSIUnit volumeUnit = m_ifcModel.Instances.New<IfcSIUnit>();
                volumeUnit.UnitType = IfcUnitEnum.VOLUMEUNIT;
                volumeUnit.Prefix = IfcSIPrefix.MILLI;
                volumeUnit.Name = IfcSIUnitName.CUBIC_METRE;
                IIfcSIUnit areaUnit = m_ifcModel.Instances.New<IfcSIUnit>();
                areaUnit.UnitType = IfcUnitEnum.AREAUNIT;
                areaUnit.Prefix = IfcSIPrefix.MILLI;
                areaUnit.Name = IfcSIUnitName.SQUARE_METRE;
                ifcUnitAssignment.Units.Add(ifcSIUnit);
                ifcUnitAssignment.Units.Add(masUnit);
                ifcUnitAssignment.Units.Add(angleUnit);
                ifcUnitAssignment.Units.Add(volumeUnit);
                ifcUnitAssignment.Units.Add(areaUnit);
                // Attaching the assignment to the project makes these units the defaults for every
                // measure in the model.
                m_project.UnitsInContext = ifcUnitAssignment;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates the site and places it with the world context's coordinate system. It aggregates
        /// the site under the project and registers the world context as a representation context
        /// of the project. Exceptions are swallowed. It depends on CreateGlobalContext having set
        /// the sub-context.
        /// </summary>
        public static void CreateSite()
        {
            try
            {
                site = m_ifcModel.Instances.New<IfcSite>();
                // Reads the world context back through the sub-context; this is the same object
                // CreateGlobalContext stored.
                parentContext = ifcGeometricRepresentationSubContext.ParentContext;
                string siteName = "Site";
                // The site is named after the project, with a site suffix.
                siteName = m_project.Name + "_" + "Site";
                site.GlobalId = Guid.NewGuid();
                site.OwnerHistory = ownerHistory;
                site.Name = siteName;

                IIfcAxis2Placement axis2Placement = parentContext.WorldCoordinateSystem;
                IIfcLocalPlacement localPlacement = m_ifcModel.Instances.New<IfcLocalPlacement>();
                // Uses the context's world coordinate system object directly as the site's
                // placement, so the site sits at the world origin.
                localPlacement.RelativePlacement = axis2Placement;
                site.ObjectPlacement = localPlacement;

                IIfcSite[] siteArray = { site };

                IIfcRelAggregates relSiteToObjectsDecomposition = null;

                // Project-to-site aggregation, which makes the site the top of the spatial tree
                // under the project.
                CreateIfcRelAggregates(globalId: Guid.NewGuid().ToString(),
                    relName: "ProjectToObjects", relDescription: "Project Decomposition", relatingObject: m_project,
                                     relatedObjects: siteArray, relAggregates: out relSiteToObjectsDecomposition);

                // Adds the world context to the project's representation contexts.
                m_project.RepresentationContexts.Add(parentContext);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates the building and places it relative to the site, reusing the world coordinate
        /// system, so it coincides with the site. It then aggregates it under the site. Exceptions
        /// are swallowed. It needs site and parentContext from the earlier steps.
        /// </summary>
        public static void CreateBuilding()
        {
            try
            {
                m_building = m_ifcModel.Instances.New<IfcBuilding>();
                string buildingName = "Building";
                // The building is named after the project, with a building suffix.
                buildingName = m_project.Name + "_" + "Building";
                m_building.GlobalId = Guid.NewGuid();
                m_building.OwnerHistory = ownerHistory;
                m_building.Name = buildingName;
                m_building.Description = "Building";
                m_building.ObjectType = "Filter";
                m_building.Representation = ifcGeometricRepresentationSubContext.RepresentationsInContext as IIfcProductRepresentation;
                m_building.CompositionType = IfcElementCompositionEnum.ELEMENT;

                IIfcObjectPlacement ifcSiteObjectPlacement = site.ObjectPlacement;
                IIfcAxis2Placement axis2Placement = parentContext.WorldCoordinateSystem;
                IIfcLocalPlacement localPlacement = m_ifcModel.Instances.New<IfcLocalPlacement>();
                // Chains the placement to the site's, so moving the site would carry the building
                // along.
                localPlacement.PlacementRelTo = ifcSiteObjectPlacement;
                localPlacement.RelativePlacement = axis2Placement;
                m_building.ObjectPlacement = localPlacement;

                IIfcOwnerHistory owerHistoryDecomposition = site.OwnerHistory;

                IIfcBuilding[] buildingArray = { m_building };

                IIfcRelAggregates relBulidingToObjectsDecomposition = null;

                // Site-to-building aggregation, the second link of the spatial chain.
                CreateIfcRelAggregates(globalId: Guid.NewGuid().ToString(),
                 relName: "SiteToObjects", relDescription: "Site Decomposition", relatingObject: site,
                                 relatedObjects: buildingArray, relAggregates: out relBulidingToObjectsDecomposition);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates the single storey, placed relative to the building, and aggregates it under the
        /// building. Unlike the other spatial helpers it has no try block, so a failure propagates
        /// out of the constructor. It needs m_building, parentContext and site from the earlier
        /// steps.
        /// </summary>
        public static void CreateBuildingStorey()
        {
            ifcBuildingStorey = m_ifcModel.Instances.New<IfcBuildingStorey>();
            // The storey is named after the project, with a storey suffix.
            string buildingStoreyName = m_project.Name + "_" + "BuildingStorey";
            ifcBuildingStorey.Name = buildingStoreyName;
            ifcBuildingStorey.Description = "BuildingStorey";
            ifcBuildingStorey.ObjectType = "Filter";
            ifcBuildingStorey.GlobalId = Guid.NewGuid();
            ifcBuildingStorey.OwnerHistory = ownerHistory;
            ifcBuildingStorey.Representation = ifcGeometricRepresentationSubContext.RepresentationsInContext as IIfcProductRepresentation;
            ifcBuildingStorey.CompositionType = IfcElementCompositionEnum.ELEMENT;
            IIfcObjectPlacement ifcBuildingObjectPlacement = m_building.ObjectPlacement;
            IIfcAxis2Placement axis2Placement = parentContext.WorldCoordinateSystem;
            IIfcLocalPlacement localPlacement = m_ifcModel.Instances.New<IfcLocalPlacement>();
            // Chains the storey's placement to the building's. Exported elements use world-frame
            // placements and do not chain to this one.
            localPlacement.PlacementRelTo = ifcBuildingObjectPlacement;
            localPlacement.RelativePlacement = axis2Placement;
            ifcBuildingStorey.ObjectPlacement = localPlacement;

            IIfcOwnerHistory owerHistoryDecomposition = site.OwnerHistory;

            IIfcBuildingStorey[] buildingStoreyArr = { ifcBuildingStorey };

            IIfcRelAggregates relBuildingToBuildingStoreyDecomposition = null;

            // Building-to-storey aggregation, which completes the chain that the export methods
            // hang elements on.
            CreateIfcRelAggregates(globalId: Guid.NewGuid().ToString(),
                relName: "BuildingToStorey", relDescription: "Building Decomposition", relatingObject: m_building,
                                 relatedObjects: buildingStoreyArr, relAggregates: out relBuildingToBuildingStoreyDecomposition);
        }

        /// <summary>
        /// Creates a 3D point from the first three array entries; a shorter array throws
        /// IndexOutOfRangeException. Callers must have a transaction open.
        /// </summary>
        private static void CreateIfcCartesianPoint(double[] Pt, out IIfcCartesianPoint ifcCartesianPoint)
        {
            ifcCartesianPoint = m_ifcModel.Instances.New<IfcCartesianPoint>();
            ifcCartesianPoint.Coordinates.Add(Pt[0]);
            ifcCartesianPoint.Coordinates.Add(Pt[1]);
            ifcCartesianPoint.Coordinates.Add(Pt[2]);
        }
        /// <summary>
        /// The same as the array overload, but for a single-precision point, widening each
        /// coordinate to double.
        /// </summary>
        private static void CreateIfcCartesianPoint(Priteza.Geom3D.Point3DF Pt, out IIfcCartesianPoint ifcCartesianPoint)
        {
            ifcCartesianPoint = m_ifcModel.Instances.New<IfcCartesianPoint>();
            ifcCartesianPoint.Coordinates.Add((double)Pt.X);
            ifcCartesianPoint.Coordinates.Add((double)Pt.Y);
            ifcCartesianPoint.Coordinates.Add((double)Pt.Z);
        }

        /// <summary>
        /// Wraps the points, in the given order, as a closed polygon loop. That order sets the
        /// face's winding.
        /// </summary>
        private static void CreateIfcPolyLoop(IIfcCartesianPoint[] ifcCartesianPoints, out IIfcPolyLoop ifcPolyLoop)
        {
            ifcPolyLoop = m_ifcModel.Instances.New<IfcPolyLoop>();
            ifcPolyLoop.Polygon.AddRange(ifcCartesianPoints);
        }

        private static void CreateIfcFaceBound(IIfcPolyLoop ifcPolyLoop, out IIfcFaceOuterBound ifcFaceOuterBound)
        {
            ifcFaceOuterBound = m_ifcModel.Instances.New<IfcFaceOuterBound>();
            ifcFaceOuterBound.Bound = ifcPolyLoop;
            // Orientation true keeps the loop's winding as the face direction.
            ifcFaceOuterBound.Orientation = true;
        }
        /// <summary>
        /// Each face built by CreateIfcIndexedFaces gets exactly one outer bound.
        /// </summary>
        private static void CreateIfcFace(IIfcFaceOuterBound[] ifcFaceBound, out IIfcFace ifcFace)
        {
            ifcFace = m_ifcModel.Instances.New<IfcFace>();
            ifcFace.Bounds.AddRange(ifcFaceBound);
        }
        /// <summary>
        /// Collects the faces into a closed shell, which CreateIfcFacetedBrep then wraps as its
        /// outer boundary.
        /// </summary>
        private static void CreateIfcClosedShell(IIfcFace[] ifcFaces, out IIfcClosedShell ifcClosedShell)
        {
            ifcClosedShell = m_ifcModel.Instances.New<IfcClosedShell>();
            ifcClosedShell.CfsFaces.AddRange(ifcFaces);
        }
        private static void CreateIfcFacetedBrep(IIfcClosedShell ifcClosedShell, out IIfcFacetedBrep ifcFacetedBrep)
        {
            ifcFacetedBrep = m_ifcModel.Instances.New<IfcFacetedBrep>();
            ifcFacetedBrep.Outer = ifcClosedShell;
        }

        /// <summary>
        /// Puts the breps into a shape representation. No context, identifier or type is set on it
        /// here.
        /// </summary>
        public static void CreateIfcShapeRepresentation(IIfcFacetedBrep[] ifcFacetedBreps, out IIfcShapeRepresentation ifcShapeRepresentation)
        {
            ifcShapeRepresentation = m_ifcModel.Instances.New<IfcShapeRepresentation>();
            ifcShapeRepresentation.Items.AddRange(ifcFacetedBreps);
        }
        /// <summary>
        /// Wraps the shape representations into a product definition shape that can be assigned to
        /// an element.
        /// </summary>
        public static void CreateProductDefShape(IIfcShapeRepresentation[] ifcShapeRepresentations, out IIfcProductDefinitionShape ifcProductDefinitionShape)
        {
            ifcProductDefinitionShape = m_ifcModel.Instances.New<IfcProductDefinitionShape>();
            ifcProductDefinitionShape.Representations.AddRange(ifcShapeRepresentations);
        }

        /// <summary>
        /// Turns indexed triangle meshes into IFC faces. pointsList, indexesList and vectorsList
        /// are parallel, and mesh i uses entry i of each, so the point and vector lists must hold
        /// at least as many entries as the index list. Each mesh's indexes are read three at a
        /// time, one triangle per step, and each triangle is committed in its own transaction.
        /// </summary>
        private static List<IIfcFace> CreateIfcIndexedFaces(List<Priteza.Geom3D.Point3DFCollection> pointsList, List<Priteza.Geom2D.Int32Collection> indexesList, List<Priteza.Geom3D.Vector3DFCollection> vectorsList)
        {
            List<IIfcFace> ifcFaces = new List<IIfcFace>();
            for (int iAllIndexesList = 0; iAllIndexesList < indexesList.Count; iAllIndexesList++)
            {
                var indexes = indexesList[iAllIndexesList];
                var points = pointsList[iAllIndexesList];
                var voctors = vectorsList[iAllIndexesList];

                // The index count should be a multiple of three, because the last step reads
                // iIndexes + 1 and iIndexes + 2. For example, indexes {0,1,2, 2,3,0} give the
                // triangles (P0,P1,P2) and (P2,P3,P0).
                for (int iIndexes = 0; iIndexes < indexes.Count; iIndexes += 3)
                {
                    // A separate transaction per triangle, so this method must be called while no
                    // other transaction is open.
                    using (ITransaction txn = m_ifcModel.BeginTransaction(""))
                    {
                        List<IIfcCartesianPoint> ifcPoints = new List<IIfcCartesianPoint>();

                        Priteza.Geom3D.Point3DF P = points[indexes[iIndexes]];
                        Priteza.Geom3D.Point3DF Q = points[indexes[iIndexes + 1]];
                        Priteza.Geom3D.Point3DF R = points[indexes[iIndexes + 2]];

                        // Indexes the vector collection with the triangle's first vertex index, so
                        // each vector collection must be at least as long as its point collection.
                        Priteza.Geom3D.Vector3DF V = voctors[indexes[iIndexes]];

                        // Creates fresh points for every triangle, so vertices shared by
                        // neighbouring triangles are stored once per triangle.
                        CreateIfcCartesianPoint(P, out IIfcCartesianPoint ifcCartesianPoint);
                        ifcPoints.Add(ifcCartesianPoint);
                        CreateIfcCartesianPoint(Q, out ifcCartesianPoint);
                        ifcPoints.Add(ifcCartesianPoint);
                        CreateIfcCartesianPoint(R, out ifcCartesianPoint);
                        ifcPoints.Add(ifcCartesianPoint);

                        CreateIfcPolyLoop(ifcPoints.ToArray(), out IIfcPolyLoop ifcPolyloop);
                        CreateIfcFaceBound(ifcPolyloop, out IIfcFaceOuterBound ifcFaceOuterBound);
                        // One face per triangle, bounded by that triangle's three-point loop.
                        CreateIfcFace(new IIfcFaceOuterBound[] { ifcFaceOuterBound }, out IIfcFace ifcFace);
                        ifcFaces.Add(ifcFace);
                        txn.Commit();
                    }
                }
            }
            return ifcFaces;
        }

        /// <summary>
        /// Builds all mesh faces first, then in a second transaction wraps them as a closed shell,
        /// a faceted brep, a shape representation and a product shape. It then creates a named
        /// proxy element at location, turned by vector, and aggregates it under the storey. Because
        /// CreateIfcIndexedFaces commits its own transactions, it runs before this method's
        /// transaction opens.
        /// </summary>
        public void CreateBuildingElementProxy(string name, Priteza.Geom3D.Point3D location, Priteza.Geom2D.Vector2D vector, List<Priteza.Geom3D.Point3DFCollection> pointsList, List<Priteza.Geom2D.Int32Collection> indexesList, List<Priteza.Geom3D.Vector3DFCollection> vectorsList, string description = null)
        {
            // Runs before the transaction below opens, since it commits a transaction per
            // triangle.
            List<IIfcFace> ifcFaces = CreateIfcIndexedFaces(pointsList, indexesList, vectorsList);

            using (ITransaction txn = m_ifcModel.BeginTransaction("Initialise Model"))
            {
                
                //Create a IfcClosedShell.
                CreateIfcClosedShell(ifcFaces.ToArray(), out IIfcClosedShell ifcClosedShell);

                //Create an Ifc Faceted Brep
                CreateIfcFacetedBrep(ifcClosedShell, out IIfcFacetedBrep ifcFacetedBrep);

                CreateIfcShapeRepresentation(new IIfcFacetedBrep[] { ifcFacetedBrep }, out IIfcShapeRepresentation shape);

                //Create a Product Definition and add the model geometry to the element
                CreateProductDefShape(new IIfcShapeRepresentation[] { shape }, out IIfcProductDefinitionShape prodShape);


                //Finally create and initialise the building element proxy
                IIfcBuildingElementProxy ifcBuildingElementProxy = m_ifcModel.Instances.New<IfcBuildingElementProxy>();
                // Post-increments the shared counter. For example, the first proxy named "Pump"
                // becomes "Pump_0" and the next becomes "Pump_1".
                ifcBuildingElementProxy.Name = string.Format("{0}_{1}", name, objectCouter++); 
                ifcBuildingElementProxy.Description = description;
                ifcBuildingElementProxy.GlobalId = Guid.NewGuid();
                ifcBuildingElementProxy.OwnerHistory = ownerHistory;
                var ifcLocalPlacement = (IIfcLocalPlacement)ifcBuildingStorey.ObjectPlacement;
                ifcBuildingElementProxy.Representation = prodShape;
                // The position comes from location and the orientation from vector.
                CreateIfcCartesianPoint(new double[] { location.X, location.Y, location.Z }, out IIfcCartesianPoint ifcPoint);
                var loc = m_ifcModel.Instances.New<IfcLocalPlacement>();
                var ax3 = m_ifcModel.Instances.New<IfcAxis2Placement3D>();
                ax3.Location = (IfcCartesianPoint)ifcPoint;
                ax3.RefDirection = m_ifcModel.Instances.New<IfcDirection>();
                // Only the plan components of vector are used, so the proxy can turn only about
                // the vertical axis.
                ax3.RefDirection.SetXYZ(vector.X, vector.Y, 0);
                ax3.Axis = m_ifcModel.Instances.New<IfcDirection>();
                ax3.Axis.SetXYZ(0, 0, 1);
                loc.RelativePlacement = ax3;
                // A world-frame placement with no PlacementRelTo, like walls, doors and windows.
                ifcBuildingElementProxy.ObjectPlacement = loc;
                IIfcObject[] ifcBEPArr = { ifcBuildingElementProxy };

                IIfcRelAggregates relAggregates = null;
                // Storey-to-proxy aggregation, the same kind of link the walls get.
                CreateIfcRelAggregates(globalId:Guid.NewGuid().ToString(),
                    relName: "StructureToElements", relDescription: "Elements contained in the structure", relatingObject: ifcBuildingStorey,
                                    relatedObjects: ifcBEPArr, relAggregates: out relAggregates);

                txn.Commit();
            }

        }

        /// <summary>
        /// Closes the store referenced by the static m_ifcModel, which every instance shares. A new
        /// IfcExporter creates a fresh store.
        /// </summary>
        public void Dispose()
        {
            m_ifcModel.Close();
        }
    }
}
