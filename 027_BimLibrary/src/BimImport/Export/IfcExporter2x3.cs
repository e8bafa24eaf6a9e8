/*
 * Builds an IFC 2x3 building model in memory with the xBIM toolkit and writes it out as a STEP
 * file. The constructor creates the store and, inside one transaction, the header, project, units,
 * owner history, representation contexts and the site, building and storey chain. It keeps these
 * in static fields that the later calls read. ExportStraightWall, ExportDoor, ExportWindow and
 * CreateBuildingElementProxy each add geometry in their own transactions and tie the new element
 * to the storey with an aggregation relation; doors and windows find their host wall by GlobalId
 * and need that wall's direction as recorded by this instance. SaveAs writes the file and Dispose
 * closes the store; because the store and spatial objects are static, a new exporter replaces them
 * for all instances.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Common.Metadata;
using Xbim.Common.Step21;
using Xbim.Common.XbimExtensions;
using Xbim.Ifc;
using Xbim.IO;
using Xbim.Ifc2x3.ActorResource;
using Xbim.Ifc2x3.ExternalReferenceResource;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.Interfaces;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.MaterialResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.ProfileResource;
using Xbim.Ifc2x3.PropertyResource;
using Xbim.Ifc2x3.QuantityResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.SharedBldgElements;
using Xbim.Ifc2x3.TimeSeriesResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.SharedBldgServiceElements;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.ModelGeometry.Scene;

namespace BimImport.Export
{
    /// <summary>
    /// class to emit IFC 2x3 model
    /// </summary>
    public class IfcExporter2x3 : IIfcExporter, IDisposable
    {
        /// <summary>
        /// Static store shared by every instance and every static helper. Each constructor call
        /// replaces it with a fresh in-memory model, so instances made earlier then write into the
        /// new one.
        /// </summary>
        static IfcStore m_ifcModel;
        /// <summary>
        /// Read for the project name, the STEP header file name and the document reference in the
        /// property set. Each use strips folder and extension except the document location, which
        /// takes the full value.
        /// </summary>
        private static string m_fileName = String.Empty;

        // Unlike other classes, like a BuildingElement, we interact directly with
        // these types in the exporter because they require far fewer updates
        static Xbim.Ifc2x3.UtilityResource.IfcOwnerHistory ownerHistory;
        /// <summary>
        /// Root of the spatial tree. CreateUnits and AddHistory write into it, and its Name
        /// prefixes the site, building and storey names, so it has to exist before those calls.
        /// </summary>
        static IIfcProject m_project;
        /// <summary>
        /// Aggregated under the project; its placement is the parent that CreateBuilding hangs the
        /// building placement from.
        /// </summary>
        static IIfcSite site;
        /// <summary>
        /// Aggregated under the site; its placement is the parent of the storey placement.
        /// </summary>
        static IIfcBuilding m_building;
        /// <summary>
        /// Relating object of the aggregation made for every wall, door, window and proxy, so all
        /// exported elements sit under this one storey.
        /// </summary>
        static IIfcBuildingStorey ifcBuildingStorey;
        /// <summary>
        /// Project-level 3D context whose world coordinate system is reused as the relative
        /// placement of site, building and storey; CreateSite assigns it again from the
        /// subcontext's ParentContext.
        /// </summary>
        static IIfcGeometricRepresentationContext parentContext;
        /// <summary>
        /// The Body subcontext made in CreateGlobalContext. CreateSite reads its ParentContext, so
        /// CreateGlobalContext has to run before CreateSite.
        /// </summary>
        static IIfcGeometricRepresentationSubContext ifcGeometricRepresentationSubContext;

        /// <summary>
        /// Per-instance map from each wall exported through this instance to its unit plan
        /// direction with zero Z. ExportDoor and ExportWindow index it by the host wall, so a
        /// GlobalId matching no wall gives a null key and the indexer throws ArgumentNullException,
        /// while a wall not exported by this instance throws KeyNotFoundException.
        /// </summary>
        Dictionary<IIfcWall, Vector3D> m_wallDirection;
        /// <summary>
        /// Static counter appended to every proxy name and advanced after each use, so numbering
        /// carries on across instances and across models.
        /// </summary>
        static int objectCouter = 0;
        /// <summary>
        /// The constructor order matters: the project exists before CreateUnits and AddHistory
        /// write to it, the contexts before CreateSite reads the subcontext's parent, the site
        /// before the building and the building before the storey. Everything is created inside one
        /// transaction, because xBIM only accepts new instances while a transaction is open.
        /// </summary>
        public IfcExporter2x3()
        {
            m_wallDirection = new Dictionary<IIfcWall, Vector3D>();
            // Credentials naming the editing application and person, handed to IfcStore.Create
            // together with the IFC 2x3 schema.
            XbimEditorCredentials creds = new Xbim.Ifc.XbimEditorCredentials()
            {
                ApplicationDevelopersName = "PriteZa Gmbh",
                ApplicationFullName = "PriteZa Premium",
                ApplicationIdentifier = "PriteZaPremium.exe",
                ApplicationVersion = ProductVersionInfo.ProductVersion,
                EditorsFamilyName = "PriteZa Team",
                EditorsGivenName = "xBIM",
                EditorsOrganisationName = "xBimTeam"
            };
            // An in-memory store, so nothing reaches disk until SaveAs writes the model.
            m_ifcModel = IfcStore.Create(creds, XbimSchemaVersion.Ifc2X3, XbimStoreType.InMemoryModel);
            // All the setup steps below run within this single transaction.
            using (ITransaction txn = m_ifcModel.BeginTransaction("Initialise Model"))
            {
                // AddHeader writes only the store's STEP header, so it needs the store but none of
                // the model entities.
                AddHeader();
                m_project = m_ifcModel.Instances.New<IfcProject>();
                // Every GUID here is freshly random, so each construction gives a project with a
                // new identity.
                m_project.GlobalId = IfcGloballyUniqueIdCreateGUID();
                // The project name is the file name without folder and extension, so "House.ifc"
                // gives "House", and the description appends "_Description" to it.
                m_project.Name = System.IO.Path.GetFileNameWithoutExtension(m_fileName);
                m_project.Description = m_project.Name + "_Description";
                CreateUnits();
                AddHistory();
                CreateGlobalContext();
                CreateSite();
                CreateBuilding();
                CreateBuildingStorey();
                // Commit makes the initial structure part of the model; if a step before it
                // throws, the using block ends the transaction without committing it and the
                // constructor fails.
                txn.Commit();
            }
        }

        /// <summary>
        /// Exports a straight wall
        /// </summary>
        /// <param name="centerPoint">Global point on the center of the wall</param>
        /// <param name="length">Length in x direction</param>
        /// <param name="width">Width in y direction</param>
        /// <param name="height">Height of the wall</param>
        /// <param name="direction">In-Plane Direction that the wall faces</param>
        /// <param name="mountingHeight">Height above the ground to the center of the wall</param>
        /// <returns>GUID of the wall</returns>
        public string ExportStraightWall(Point2D centerPoint,
        double length,
        double width,
        double height,
        Vector3D direction,
        double mountingHeight = 0.0)
        {
            // Only the plan components are kept, so the wall stays vertical whatever Z the caller
            // passes. For example (3, 4, 7) becomes (3, 4, 0) and, after normalising on the next
            // line, (0.6, 0.8, 0).
            var normalizedVector = new XbimVector3D(direction.X, direction.Y, 0);

            normalizedVector = normalizedVector.Normalized();
            // CreateWall opens and commits its own transaction before the aggregation transaction
            // below begins.
            IfcWallStandardCase wall = CreateWall(m_ifcModel, centerPoint, length, width, height,
                                        normalizedVector, mountingHeight);

            // The stored copy is what doors and windows use as their local X axis, so they line up
            // with the wall's length.
            m_wallDirection.Add(wall, new Vector3D(normalizedVector.X, normalizedVector.Y, normalizedVector.Z));

            using (ITransaction txn = m_ifcModel.BeginTransaction("Add Wall"))
            {
                IIfcRelAggregates ifcRelAggregates = null;
                // Each call makes its own aggregation relation, with a fresh GUID, from the storey
                // to the single new wall. Exceptions inside are swallowed by
                // CreateIfcRelAggregates, so the wall can stay in the model without this link.
                CreateIfcRelAggregates(IfcGloballyUniqueIdCreateGUID(), "StructureToElements", "Elements contained in the structure", ifcBuildingStorey, new IfcWallStandardCase[] { wall }, out ifcRelAggregates);
                txn.Commit();
            }
            // The GlobalId converts to its string form; callers pass this string back as
            // parentGlobalId to ExportDoor or ExportWindow.
            return wall.GlobalId;
        }

        /// <summary>
        /// Exports a Door  (future Overloads might accept a more general window/door box)
        /// </summary>
        /// <param name="parentGlobalId">GUID for the hosting wall</param>
        /// <param name="centerPoint">Global point on the center of the Door on the geometric ground</param>
        /// <param name="depth">Thickness of the window</param>
        /// <param name="width">Length in Wall direction</param>
        /// <param name="height">Height of the window</param>
        /// <param name="mountingHeight">Height above the ground to the center of the window</param>
        /// <returns>GUID of the door</returns>
        public string ExportDoor(string parentGlobalId, Point2D centerPoint,
       double depth, // x
       double width, // y
       double height, // z
       double mountingHeight = 0.0)
        {
            // Scans every wall in the model and compares GlobalIds after converting the string.
            // The first match is the host; with no match wall is null, which makes the
            // m_wallDirection lookup in the call below throw before CreateDoor runs.
            var wall = m_ifcModel.Instances.OfType<IIfcWall>().FirstOrDefault(x => x.GlobalId == (IfcGloballyUniqueId)parentGlobalId);
            // The z of the insertion point is the bottom of the door, because the body is extruded
            // upwards from its placement. For example, mountingHeight 1050 and height 2100 give z
            // = 0, so the door spans 0 to 2100. The depth argument sizes only the door body; the
            // opening takes its depth from the wall thickness.
            IIfcDoor door = CreateDoor(m_ifcModel, wall, width, height, depth,
           new double[] { centerPoint.X, centerPoint.Y, mountingHeight - height / 2 },
           m_wallDirection[wall]);

            // Same storey link as for walls; CreateDoor has already committed the opening and the
            // door in two transactions of its own.
            using (ITransaction txn = m_ifcModel.BeginTransaction("Add Door"))
            {
                IIfcRelAggregates ifcRelAggregates = null;
                CreateIfcRelAggregates(IfcGloballyUniqueIdCreateGUID(), "StructureToElements", "Elements contained in the structure", ifcBuildingStorey, new IIfcDoor[] { door }, out ifcRelAggregates);
                txn.Commit();
            }
            // Only the door's GUID is returned; the opening element made for it has its own GUID,
            // which is not handed back.
            return door.GlobalId;
        }

        /// <summary>
        /// Exports a Window (future Overloads might accept a more general window/door box)
        /// </summary>
        /// <param name="parentGlobalId">GUID for the hosting wall</param>
        /// <param name="centerPoint">Global point on the center of the window on the geometric ground</param>
        /// <param name="depth">Thickness of the window</param>
        /// <param name="width">Length in Wall direction</param>
        /// <param name="height">Height of the window</param>
        /// <param name="mountingHeight">Height above the ground to the center of the window</param>
        /// <returns>GUID of the window</returns>
        public string ExportWindow(string parentGlobalId, Point2D centerPoint,
      double depth, // x
      double width, // y
      double height, // z
      double mountingHeight = 0.0)
        {
            // Same host lookup as ExportDoor, with the same exceptions when the GUID matches no
            // wall or a wall not exported by this instance.
            var wall = m_ifcModel.Instances.OfType<IIfcWall>().FirstOrDefault(x => x.GlobalId == (IfcGloballyUniqueId)parentGlobalId);
            // As for doors, the insertion z is the bottom of the window: mountingHeight 1500 and
            // height 1200 give z = 900, so the window spans 900 to 2100. The depth argument sizes
            // the window body, while the opening is at least as deep as the wall is thick.
            IIfcWindow window = CreateWindow(m_ifcModel, wall, width, height, depth,
                new double[] { centerPoint.X, centerPoint.Y, mountingHeight - height / 2 },
                m_wallDirection[wall]);

            // Links the window to the storey in a separate transaction after CreateWindow's two
            // transactions have committed.
            using (ITransaction txn = m_ifcModel.BeginTransaction("Add Window"))
            {
                IIfcRelAggregates ifcRelAggregates = null;
                CreateIfcRelAggregates(IfcGloballyUniqueIdCreateGUID(), "StructureToElements", "Elements contained in the structure", ifcBuildingStorey, new IIfcWindow[] { window }, out ifcRelAggregates);
                txn.Commit();
            }
            return window.GlobalId;
        }

        /// <summary>
        /// Saves the completed ifc model
        /// </summary>
        /// <param name="path">Path for which the IFC Model should be stored</param>
        public void SaveAs(string path)
        {
            try
            {
                // Writes the model in STEP (.ifc) format. Exceptions are written to the
                // console and then passed on to the caller.
                m_ifcModel.SaveAs(path, StorageType.Ifc);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }
        

        /// <summary>
        /// Builds a building at the world origin with its own placement, in its own transaction,
        /// and aggregates it under the first project in the model. Unlike the parameterless
        /// CreateBuilding, it is not placed relative to a site and is not stored in m_building.
        /// </summary>
        private static IfcBuilding CreateBuilding(IfcStore model, string name)
        {
            using (ITransaction txn = model.BeginTransaction("Create Building"))
            {
                IfcBuilding building = model.Instances.New<IfcBuilding>();
                building.Name = name;
                building.GlobalId = IfcGloballyUniqueIdCreateGUID();
                building.OwnerHistory = ownerHistory;
                building.CompositionType = IfcElementCompositionEnum.ELEMENT;
                var location = model.Instances.New<IfcLocalPlacement>();
                building.ObjectPlacement = location;
                var ax3d = model.Instances.New<IfcAxis2Placement3D>();
                location.RelativePlacement = ax3d;
                var pnt = model.Instances.New<IfcCartesianPoint>();
                pnt.SetXYZ(0, 0, 0);
                ax3d.Location = pnt;

                // With no project in the model, the building is created but left outside any
                // aggregation.
                var project = model.Instances.OfType<IfcProject>().FirstOrDefault();

                if (project != null)
                {
                    IfcRelAggregates rel = model.Instances.New<IfcRelAggregates>();//building aggregated to project
                    rel.GlobalId = IfcGloballyUniqueIdCreateGUID();
                    rel.RelatingObject = project;
                    rel.RelatedObjects.Add(building);
                }

                txn.Commit();

                return building;
            }
        }

        /// <summary>
        /// Runs in two transactions: CreateOpeningAgnostic first commits an opening that voids the
        /// wall, then this method creates the door and an IfcRelFillsElement that puts it into that
        /// opening. Door and opening get the same insertion point and axes, so they coincide in
        /// plan and height.
        /// </summary>
        private static IIfcDoor CreateDoor(IfcStore model, IIfcWall wall,
            double width, double height, double depth, double[] insertPoint, Vector3D wallDirection)
        {
            var ifcOpeningElement = CreateOpeningAgnostic(model, wall, width, height, depth, insertPoint,
                wallDirection);

            using (ITransaction txn = model.BeginTransaction("Create Door"))
            {
                //create a definition of door
                IfcDoor ifcDoor = model.Instances.New<IfcDoor>();
                ifcDoor.Name = "A Standard Door";
                ifcDoor.ObjectType = "Door";
                ifcDoor.GlobalId = IfcGloballyUniqueIdCreateGUID();
                // The door takes the wall's owner history, which for walls from CreateWall is the
                // shared ownerHistory; the cast needs the IFC 2x3 class.
                ifcDoor.OwnerHistory = (IfcOwnerHistory)(wall.OwnerHistory);
                //now define the insertion into the wall
                IfcRelFillsElement fillAssembly = model.Instances.New<IfcRelFillsElement>();
                fillAssembly.GlobalId = IfcGloballyUniqueIdCreateGUID();
                fillAssembly.OwnerHistory = (IfcOwnerHistory)(wall.OwnerHistory);
                fillAssembly.RelatedBuildingElement = ifcDoor;
                fillAssembly.RelatingOpeningElement = (IfcOpeningElement)ifcOpeningElement;
                //make the 3D body of the door, this is a simple rectangular extrusion
                IfcRectangleProfileDef rectProf = model.Instances.New<IfcRectangleProfileDef>();
                // The rectangle is centred on the placement origin, with XDim along local X (the
                // wall direction) and YDim across the wall. Width 900 and depth 60 give a
                // footprint from -450 to 450 along the wall and -30 to 30 across it.
                rectProf.ProfileType = IfcProfileTypeEnum.AREA;
                rectProf.XDim = width;
                rectProf.YDim = depth;
                //position the profile in the x-y plane
                IfcAxis2Placement2D ax2d = model.Instances.New<IfcAxis2Placement2D>();
                IfcCartesianPoint pnt2d = model.Instances.New<IfcCartesianPoint>();
                pnt2d.SetXY(0, 0);
                ax2d.Location = pnt2d;
                rectProf.Position = ax2d;
                //Create the solid model for the extrusion, simple rectangular extrusion in the z direction
                IfcExtrudedAreaSolid body = model.Instances.New<IfcExtrudedAreaSolid>();
                // Extruding by height along +Z from the insertion point runs the door from its
                // bottom edge up to bottom plus height.
                body.Depth = height;
                body.SweptArea = rectProf;
                IfcDirection dir = model.Instances.New<IfcDirection>();
                dir.DirectionRatios.Add(0);
                dir.DirectionRatios.Add(0);
                dir.DirectionRatios.Add(1);
                body.ExtrudedDirection = dir;
                //Position the body in 3D
                IfcAxis2Placement3D doorAxis = model.Instances.New<IfcAxis2Placement3D>();
                IfcCartesianPoint doorPoint = model.Instances.New<IfcCartesianPoint>();
                doorPoint.SetXYZ(0, 0, 0);
                doorAxis.Location = doorPoint;
                body.Position = doorAxis;
                IIfcGeometricRepresentationContext geometricRepContext = null;
                try
                {
                    // Takes the first geometric context the model lists and, if it has
                    // subcontexts, the first of them; when that first context is the project
                    // context from CreateGlobalContext, this yields its Body subcontext.
                    geometricRepContext = model.Instances.OfType<IIfcGeometricRepresentationContext>().FirstOrDefault();
                    if (geometricRepContext != null && geometricRepContext.HasSubContexts.Any())
                    {
                        geometricRepContext = geometricRepContext.HasSubContexts.FirstOrDefault();
                    }
                }
                catch
                {
                    // If the query throws, a stand-alone 3D Body/Model context is created and used
                    // instead, with no world coordinate system or parent.
                    geometricRepContext = model.Instances.New<IfcGeometricRepresentationContext>();
                    geometricRepContext.ContextIdentifier = "Body";
                    geometricRepContext.ContextType = "Model";
                    geometricRepContext.CoordinateSpaceDimension = 3;
                }
                //Create a Definition shape to hold the geometry
                IfcShapeRepresentation shape = model.Instances.New<IfcShapeRepresentation>();
                // The setter takes the IFC 2x3 class, so the interface-typed context is cast; the
                // fallback context above already is one.
                shape.ContextOfItems = (IfcRepresentationContext)geometricRepContext;
                shape.RepresentationType = "SweptSolid";
                shape.RepresentationIdentifier = "Body";
                shape.Items.Add(body);
                //Create a Product Definition and add the model geometry to the door
                IfcProductDefinitionShape rep = model.Instances.New<IfcProductDefinitionShape>();
                // The product shape holds just this swept-solid body, with no axis or footprint
                // representation.
                rep.Representations.Add(shape);
                ifcDoor.Representation = rep;
                //now place the door into the model
                IfcLocalPlacement lp = model.Instances.New<IfcLocalPlacement>();
                IfcAxis2Placement3D ax3d = model.Instances.New<IfcAxis2Placement3D>();
                IfcCartesianPoint cp = model.Instances.New<IfcCartesianPoint>();
                cp.SetXYZ(insertPoint[0], insertPoint[1], insertPoint[2]);
                ax3d.Location = cp;
                IfcDirection dir1 = model.Instances.New<IfcDirection>();
                dir1.DirectionRatios.Add(wallDirection.X);
                dir1.DirectionRatios.Add(wallDirection.Y);
                dir1.DirectionRatios.Add(wallDirection.Z);
                ax3d.RefDirection = dir1;
                IfcDirection dir2 = model.Instances.New<IfcDirection>();
                dir2.DirectionRatios.Add(0);
                dir2.DirectionRatios.Add(0);
                dir2.DirectionRatios.Add(1);
                ax3d.Axis = dir2;
                lp.RelativePlacement = ax3d;
                ifcDoor.ObjectPlacement = lp;
                txn.Commit();
                return ifcDoor;
            }
        }

        /// <summary>
        /// Mirrors CreateDoor for IfcWindow: the opening comes from CreateOpeningAgnostic in its
        /// own transaction, then the window, its fill relation, body and placement are made in a
        /// second one.
        /// </summary>
        private static IIfcWindow CreateWindow(IfcStore model, IIfcWall wall,
            double width, double height, double depth, double[] insertPoint, Vector3D wallDirection)
        {
            var ifcOpeningElement = CreateOpeningAgnostic(model, wall, width, height, depth, insertPoint,
                wallDirection);

            using (ITransaction txn = model.BeginTransaction("Create Window"))
            {
                //create a definition of window
                IfcWindow window = model.Instances.New<IfcWindow>();
                window.Name = "A Standard Window";
                window.ObjectType = "Window";
                window.GlobalId = IfcGloballyUniqueIdCreateGUID();
                // Owner history is copied from the host wall, as for doors and openings.
                window.OwnerHistory = (IfcOwnerHistory)(wall.OwnerHistory);
                //now define the insertion into the wall
                IfcRelFillsElement fillAssembly = model.Instances.New<IfcRelFillsElement>();
                fillAssembly.GlobalId = IfcGloballyUniqueIdCreateGUID();
                fillAssembly.OwnerHistory = (IfcOwnerHistory)(wall.OwnerHistory);
                fillAssembly.RelatedBuildingElement = window;
                fillAssembly.RelatingOpeningElement = (IfcOpeningElement)ifcOpeningElement;

                //make the 3D body of the window, this is a simple rectangular extrusion
                IfcRectangleProfileDef rectProf = model.Instances.New<IfcRectangleProfileDef>();
                rectProf.ProfileType = IfcProfileTypeEnum.AREA;
                // Width runs along the wall and depth across it, both centred on the insertion
                // point, so a window placed on the wall's centre line sits centred in the wall
                // thickness.
                rectProf.XDim = width;
                rectProf.YDim = depth;
                //position the profile in the x-y plane
                IfcAxis2Placement2D ax2d = model.Instances.New<IfcAxis2Placement2D>();
                IfcCartesianPoint pnt2d = model.Instances.New<IfcCartesianPoint>();
                pnt2d.SetXY(0, 0);
                ax2d.Location = pnt2d;
                rectProf.Position = ax2d;
                //Create the solid model for the extrusion, simple rectangular extrusion in the z direction
                IfcExtrudedAreaSolid body = model.Instances.New<IfcExtrudedAreaSolid>();
                body.Depth = height;
                body.SweptArea = rectProf;
                IfcDirection dir = model.Instances.New<IfcDirection>();
                dir.DirectionRatios.Add(0);
                dir.DirectionRatios.Add(0);
                dir.DirectionRatios.Add(1);
                body.ExtrudedDirection = dir;
                //Position the body in 3D
                IfcAxis2Placement3D windowAxis = model.Instances.New<IfcAxis2Placement3D>();
                IfcCartesianPoint windowPoint = model.Instances.New<IfcCartesianPoint>();
                windowPoint.SetXYZ(0, 0, 0);
                windowAxis.Location = windowPoint;
                body.Position = windowAxis;
                // Same context choice and fallback as in CreateDoor.
                IIfcGeometricRepresentationContext geometricRepContext = null;
                try
                {
                    geometricRepContext = model.Instances.OfType<IIfcGeometricRepresentationContext>().FirstOrDefault();
                    if (geometricRepContext != null && geometricRepContext.HasSubContexts.Any())
                    {
                        geometricRepContext = geometricRepContext.HasSubContexts.FirstOrDefault();
                    }
                }
                catch
                {
                    geometricRepContext = model.Instances.New<IfcGeometricRepresentationContext>();
                    geometricRepContext.ContextIdentifier = "Body";
                    geometricRepContext.ContextType = "Model";
                    geometricRepContext.CoordinateSpaceDimension = 3;
                }


                //Create a Definition shape to hold the geometry
                IfcShapeRepresentation shape = model.Instances.New<IfcShapeRepresentation>();
                shape.ContextOfItems = (IfcRepresentationContext)geometricRepContext;
                shape.RepresentationType = "SweptSolid";
                shape.RepresentationIdentifier = "Body";
                shape.Items.Add(body);
                //Create a Product Definition and add the model geometry to the window
                IfcProductDefinitionShape rep = model.Instances.New<IfcProductDefinitionShape>();
                rep.Representations.Add(shape);
                window.Representation = rep;
                //now place the window into the model
                IfcLocalPlacement lp = model.Instances.New<IfcLocalPlacement>();
                IfcAxis2Placement3D ax3d = model.Instances.New<IfcAxis2Placement3D>();

                IfcCartesianPoint cp = model.Instances.New<IfcCartesianPoint>();
                cp.SetXYZ(insertPoint[0], insertPoint[1], insertPoint[2]);
                ax3d.Location = cp;
                IfcDirection dir1 = model.Instances.New<IfcDirection>();
                dir1.DirectionRatios.Add(wallDirection.X);
                dir1.DirectionRatios.Add(wallDirection.Y);
                dir1.DirectionRatios.Add(wallDirection.Z);
                ax3d.RefDirection = dir1;
                IfcDirection dir2 = model.Instances.New<IfcDirection>();
                dir2.DirectionRatios.Add(0);
                dir2.DirectionRatios.Add(0);
                dir2.DirectionRatios.Add(1);
                ax3d.Axis = dir2;
                lp.RelativePlacement = ax3d;
                window.ObjectPlacement = lp;
                txn.Commit();
                return window;
            }
        }
        /// <summary>
        /// Finds the first material association on the element and returns its
        /// OffsetFromReferenceLine when the material is a layer set usage. Returns 100 when there
        /// is no association, when the material is of another kind, or when anything throws.
        /// </summary>
        private static double GetMaterialOffset(IIfcObject ifcElement)
        {
            try
            {
                var materialAssociation = ifcElement.HasAssociations.FirstOrDefault(a =>
                                                        a is IIfcRelAssociatesMaterial) as IIfcRelAssociatesMaterial;
                if (materialAssociation != null)
                {
                    if (materialAssociation.RelatingMaterial is IIfcMaterialLayerSetUsage ifcLayerSetUsage)
                    {
                        var offsetFromReferenceLine = ifcLayerSetUsage.OffsetFromReferenceLine;
                        // Value is the measure's underlying object, unboxed here as a double in
                        // the project length unit, millimetres.
                        return (double)offsetFromReferenceLine.Value;
                    }
                }
                return 100;
            }
            catch (Exception)
            {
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
            // For a wall from CreateWall the profile YDim is the width argument, e.g. 240, so a
            // door with depth 60 gets an opening 240 deep. If several rectangles exist, the first
            // one found wins.
            return profile != null ? (double)profile.YDim.Value : GetMaterialOffset(wall);
        }

        /// <summary>
        /// Builds an opening whose width and height follow the filling element and whose depth
        /// comes from the wall thickness. It shares the filling's insertion point and axes, so
        /// opening and filling coincide in plan and height.
        /// </summary>
        private static IIfcOpeningElement CreateOpeningAgnostic(IfcStore model, IIfcWall wall,
      double width, double height, double depth, double[] insertPoint, Vector3D wallDirection)
        {
            // The opening is at least as deep as the wall is thick, so it cuts through the wall,
            // and deeper when the caller's depth is larger.
            depth = Math.Max(depth, GetWallThickness(wall));
            // Everything below is created in one transaction, which commits before the caller
            // starts its own.
            using (ITransaction txn = model.BeginTransaction("Create Opening"))
            {
                //create a definition of opening
                IfcOpeningElement opening = model.Instances.New<IfcOpeningElement>();
                opening.Name = "A Standard Opening Element";
                opening.ObjectType = "Opening";
                opening.GlobalId = IfcGloballyUniqueIdCreateGUID();
                opening.OwnerHistory = (IfcOwnerHistory)(wall.OwnerHistory);
                //now define the insertion into the wall
                IfcRelVoidsElement voidsEl = model.Instances.New<IfcRelVoidsElement>();
                voidsEl.GlobalId = IfcGloballyUniqueIdCreateGUID();
                voidsEl.OwnerHistory = (IfcOwnerHistory)(wall.OwnerHistory);
                // IfcRelVoidsElement subtracts the opening from the wall; the cast needs the wall
                // to be an IFC 2x3 element class.
                voidsEl.RelatingBuildingElement = (IfcElement)wall;
                voidsEl.RelatedOpeningElement = opening;
                //make the 3D body of the opening, this is a simple rectangular extrusion
                IfcRectangleProfileDef rectProf = model.Instances.New<IfcRectangleProfileDef>();
                rectProf.ProfileType = IfcProfileTypeEnum.AREA;
                rectProf.XDim = width;
                // Centred across the wall like the filling, so with depth equal to the wall
                // thickness the opening spans from face to face. A thickness of 240 gives -120 to
                // 120 about the centre line, matching CreateWall's profile.
                rectProf.YDim = depth;
                //position the profile in the x-y plane
                IfcAxis2Placement2D ax2d = model.Instances.New<IfcAxis2Placement2D>();
                IfcCartesianPoint pnt2d = model.Instances.New<IfcCartesianPoint>();
                pnt2d.SetXY(0, 0);
                ax2d.Location = pnt2d;
                rectProf.Position = ax2d;
                //Create the solid model for the extrusion, simple rectangular extrusion in the z direction
                IfcExtrudedAreaSolid body = model.Instances.New<IfcExtrudedAreaSolid>();
                // Extruded by the filling's height from the same insertion point, so the hole
                // covers exactly the filling's vertical extent.
                body.Depth = height;
                body.SweptArea = rectProf;
                IfcDirection dir = model.Instances.New<IfcDirection>();
                dir.DirectionRatios.Add(0);
                dir.DirectionRatios.Add(0);
                dir.DirectionRatios.Add(1);
                body.ExtrudedDirection = dir;
                //Position the body in 3D
                IfcAxis2Placement3D openingAxis = model.Instances.New<IfcAxis2Placement3D>();
                IfcCartesianPoint openingPoint = model.Instances.New<IfcCartesianPoint>();
                openingPoint.SetXYZ(0, 0, 0);
                openingAxis.Location = openingPoint;
                body.Position = openingAxis;

                IIfcGeometricRepresentationContext geometricRepContext = null;
                try
                {
                    geometricRepContext = model.Instances.OfType<IIfcGeometricRepresentationContext>().FirstOrDefault();
                    if (geometricRepContext != null && geometricRepContext.HasSubContexts.Any())
                    {
                        geometricRepContext = geometricRepContext.HasSubContexts.FirstOrDefault();
                    }
                }
                catch
                {
                    geometricRepContext = model.Instances.New<IfcGeometricRepresentationContext>();
                    geometricRepContext.ContextIdentifier = "Body";
                    geometricRepContext.ContextType = "Model";
                    geometricRepContext.CoordinateSpaceDimension = 3;
                }

                //Create a Definition shape to hold the geometry
                IfcShapeRepresentation shape = model.Instances.New<IfcShapeRepresentation>();
                shape.ContextOfItems = (IfcRepresentationContext)geometricRepContext;
                shape.RepresentationType = "SweptSolid";
                shape.RepresentationIdentifier = "Body";
                shape.Items.Add(body);
                //Create a Product Definition and add the model geometry to the opening
                IfcProductDefinitionShape rep = model.Instances.New<IfcProductDefinitionShape>();
                rep.Representations.Add(shape);
                opening.Representation = rep;
                //now place the opening into the model
                IfcLocalPlacement lp = model.Instances.New<IfcLocalPlacement>();
                IfcAxis2Placement3D ax3d = model.Instances.New<IfcAxis2Placement3D>();
                IfcCartesianPoint cp = model.Instances.New<IfcCartesianPoint>();
                cp.SetXYZ(insertPoint[0], insertPoint[1], insertPoint[2]);
                ax3d.Location = cp;
                IfcDirection dir1 = model.Instances.New<IfcDirection>();
                dir1.DirectionRatios.Add(wallDirection.X);
                dir1.DirectionRatios.Add(wallDirection.Y);
                dir1.DirectionRatios.Add(wallDirection.Z);
                ax3d.RefDirection = dir1;
                IfcDirection dir2 = model.Instances.New<IfcDirection>();
                dir2.DirectionRatios.Add(0);
                dir2.DirectionRatios.Add(0);
                dir2.DirectionRatios.Add(1);
                ax3d.Axis = dir2;
                lp.RelativePlacement = ax3d;
                opening.ObjectPlacement = lp;
                txn.Commit();
                return opening;
            }
        }
        /// <summary>
        /// Builds a rectangular extruded wall whose placement origin is the wall's start point,
        /// with local X along the given plan direction. In the same committed transaction it adds a
        /// material layer set usage, a presentation layer and a two-point axis curve.
        /// </summary>
        private static IfcWallStandardCase CreateWall(IfcStore model, Point2D centerPoint,
         double length, double width, double height, XbimVector3D direction,
         double mountingHeight = 0.0)
        {
            using (ITransaction txn = model.BeginTransaction("Create Wall"))
            {
                IfcWallStandardCase wall = model.Instances.New<IfcWallStandardCase>();
                wall.Name = "A Standard rectangular wall";
                wall.GlobalId = IfcGloballyUniqueIdCreateGUID();
                wall.OwnerHistory = ownerHistory;

                IfcRectangleProfileDef rectProf = model.Instances.New<IfcRectangleProfileDef>();
                rectProf.ProfileType = IfcProfileTypeEnum.AREA;
                rectProf.XDim = length;
                rectProf.YDim = width;
                //position the profile in the x-y plane
                IfcAxis2Placement2D ax2d = model.Instances.New<IfcAxis2Placement2D>();
                IfcCartesianPoint pnt2d = model.Instances.New<IfcCartesianPoint>();
                // Moving the rectangle centre by half the length makes the profile run from 0 to
                // length on local X and from -width/2 to width/2 on local Y, so the wall's centre
                // line passes through the placement origin. For length 4000 and width 240 it
                // covers 0 to 4000 by -120 to 120.
                pnt2d.SetXY(length / 2.0, 0);
                ax2d.Location = pnt2d;
                rectProf.Position = ax2d;
                //Create the solid model for the extrusion, simple rectangular extrusion in the z direction
                IfcExtrudedAreaSolid body = model.Instances.New<IfcExtrudedAreaSolid>();
                body.Depth = height;
                body.SweptArea = rectProf;
                IfcDirection dir = model.Instances.New<IfcDirection>();
                dir.DirectionRatios.Add(0);
                dir.DirectionRatios.Add(0);
                dir.DirectionRatios.Add(1);
                body.ExtrudedDirection = dir;

                // This point is the centre minus half the length along the unit direction: centre
                // (5000, 2000), direction (1, 0, 0) and length 4000 give (3000, 2000), and the
                // wall runs to x = 7000.
                IfcCartesianPoint cp = model.Instances.New<IfcCartesianPoint>();

                // The placement origin is the wall's start in plan at mountingHeight. The
                // profile runs from it to length and the extrusion rises by height, so the wall spans
                // mountingHeight to mountingHeight + height.
                cp.SetXYZ(centerPoint.X - direction.X * length / 2.0, centerPoint.Y - direction.Y * length / 2.0, mountingHeight);
                IfcAxis2Placement3D wallAxis = model.Instances.New<IfcAxis2Placement3D>();
                IfcCartesianPoint wallPoint = model.Instances.New<IfcCartesianPoint>();
                wallPoint.SetXYZ(0, 0, 0);
                wallAxis.Location = wallPoint;
                body.Position = wallAxis;

                //Create a Definition shape to hold the geometry
                IfcShapeRepresentation shape = model.Instances.New<IfcShapeRepresentation>();
                // Takes the first geometric context the model lists, without stepping down to a
                // subcontext, and uses it for both the Body and the Axis representation.
                var modelContext = model.Instances.OfType<IfcGeometricRepresentationContext>().FirstOrDefault();
                shape.ContextOfItems = modelContext;
                shape.RepresentationType = "SweptSolid";
                shape.RepresentationIdentifier = "Body";
                shape.Items.Add(body);
                //Create a Product Definition and add the model geometry to the wall
                IfcProductDefinitionShape rep = model.Instances.New<IfcProductDefinitionShape>();
                rep.Representations.Add(shape);
                wall.Representation = rep;

                //now place the wall into the model
                IfcLocalPlacement lp = model.Instances.New<IfcLocalPlacement>();

                IfcAxis2Placement3D ax3d = model.Instances.New<IfcAxis2Placement3D>();
                ax3d.Location = cp;
                IfcDirection dir1 = model.Instances.New<IfcDirection>();

                // Local X is the wall direction, as the plan view's polyline (0,0)-(length,0)
                // below and the importer read it. The profile puts XDim = length on local X, so
                // the length runs along direction and the width across it.
                dir1.DirectionRatios.Add(direction.X);
                dir1.DirectionRatios.Add(direction.Y);
                dir1.DirectionRatios.Add(0);
                ax3d.RefDirection = dir1;
                IfcDirection dir2 = model.Instances.New<IfcDirection>();
                dir2.DirectionRatios.Add(0);
                dir2.DirectionRatios.Add(0);
                dir2.DirectionRatios.Add(1);
                ax3d.Axis = dir2;
                lp.RelativePlacement = ax3d;
                wall.ObjectPlacement = lp;

                // A single layer 10 thick, laid out along AXIS2 (local Y, across the wall) in the
                // negative sense; no material is assigned to the layer here.
                IfcMaterialLayerSetUsage ifcMaterialLayerSetUsage = model.Instances.New<IfcMaterialLayerSetUsage>();
                IfcMaterialLayerSet ifcMaterialLayerSet = model.Instances.New<IfcMaterialLayerSet>();
                IfcMaterialLayer ifcMaterialLayer = model.Instances.New<IfcMaterialLayer>();
                ifcMaterialLayer.LayerThickness = 10;
                ifcMaterialLayerSet.MaterialLayers.Add(ifcMaterialLayer);
                ifcMaterialLayerSetUsage.ForLayerSet = ifcMaterialLayerSet;
                ifcMaterialLayerSetUsage.LayerSetDirection = IfcLayerSetDirectionEnum.AXIS2;
                ifcMaterialLayerSetUsage.DirectionSense = IfcDirectionSenseEnum.NEGATIVE;
                // GetMaterialOffset reads this value back as the opening depth only when the
                // wall body has no rectangle profile (150, in the project length unit of
                // millimetres).
                ifcMaterialLayerSetUsage.OffsetFromReferenceLine = 150;

                var AircrateMaterial = model.Instances.New<IfcMaterial>();
                AircrateMaterial.Name = "some material";
                // This is the association GetMaterialOffset finds on the wall.
                var relMaterial2 = model.Instances.New<IfcRelAssociatesMaterial>();
                relMaterial2.GlobalId = IfcGloballyUniqueIdCreateGUID();
                relMaterial2.RelatingMaterial = ifcMaterialLayerSetUsage;
                relMaterial2.RelatedObjects.Add(wall);

                //Create a Presentation Layer Assignment for visualization
                IfcPresentationLayerAssignment assign = model.Instances.New<IfcPresentationLayerAssignment>();
                assign.Name = "some ifcPresentationLayerAssignment";
                assign.AssignedItems.Add(shape);
                //add the plan view
                IfcPolyline polyLine = model.Instances.New<IfcPolyline>();
                IfcCartesianPoint pnt2d1 = model.Instances.New<IfcCartesianPoint>();
                pnt2d1.SetXY(0, 0);
                IfcCartesianPoint pnt2d2 = model.Instances.New<IfcCartesianPoint>();
                pnt2d2.SetXY(length, 0);
                polyLine.Points.Add(pnt2d1);
                polyLine.Points.Add(pnt2d2);
                IfcShapeRepresentation footPrintRep = model.Instances.New<IfcShapeRepresentation>();
                footPrintRep.ContextOfItems = modelContext;
                footPrintRep.RepresentationIdentifier = "Axis";
                footPrintRep.RepresentationType = "Curve2D";
                footPrintRep.Items.Add(polyLine);
                rep.Representations.Add(footPrintRep);
                txn.Commit();
                return wall;
            }
        }

        /// <summary>
        /// Adds a quantity set and a property set to a wall inside one transaction. The two
        /// builders it calls open none themselves, so they need a caller's open transaction like
        /// this one.
        /// </summary>
        private static void AddPropertiesToWall(IfcStore model, IfcWallStandardCase wall)
        {
            using (ITransaction txn = model.BeginTransaction("Create Wall"))
            {

                CreateElementQuantity(model, wall);

                // Simple Property
                CreateSimpleProperty(model, wall);
                txn.Commit();
            }
        }
        /// <summary>
        /// Builds ten properties of different IFC 2x3 property types, collects them in one
        /// IfcPropertySet and links that set to the wall through IfcRelDefinesByProperties. Several
        /// properties point at entities made just for them: materials, a layer, a document, a time
        /// series and addresses.
        /// </summary>
        private static void CreateSimpleProperty(IfcStore model, IfcWallStandardCase wall)
        {
            IfcPropertySingleValue intProps = model.Instances.New<IfcPropertySingleValue>();
            intProps.Name = "IfcPropertySingleValue:Time";
            intProps.Description = "";
            // 150 in the SI second unit attached just below.
            intProps.NominalValue = new IfcTimeMeasure(150);
            IfcSIUnit timeUnit = model.Instances.New<IfcSIUnit>();
            timeUnit.UnitType = IfcUnitEnum.TIMEUNIT;
            timeUnit.Name = IfcSIUnitName.SECOND;
            intProps.Unit = timeUnit;



            IfcPropertyBoundedValue boundedProp = model.Instances.New<IfcPropertyBoundedValue>();
            boundedProp.Name = "IfcPropertyBoundedValue:Mass";
            boundedProp.Description = ""; 
            // The range is 1000 to 5000 in kilograms, since the unit is gram with the kilo prefix.
            boundedProp.UpperBoundValue = new IfcMassMeasure(5000);
            boundedProp.LowerBoundValue = new IfcMassMeasure(1000);

            IfcSIUnit massUnit = model.Instances.New<IfcSIUnit>();
            massUnit.UnitType = IfcUnitEnum.MASSUNIT;
            massUnit.Name = IfcSIUnitName.GRAM;
            massUnit.Prefix = IfcSIPrefix.KILO;
            boundedProp.Unit = massUnit;


            //create a table value with 6 defining values and 6 defined values
            List<IfcReal> definingValues = new List<IfcReal>() { 100, 200, 400, 800, 1600, 3200 };
            // The two lists pair up by position, so 100 maps to 20, 200 to 42 and 3200 to 65.
            List<IfcReal> definedValues = new List<IfcReal>() { 20, 42, 46, 56, 60, 65 };

            IfcPropertyTableValue tableProp = model.Instances.New<IfcPropertyTableValue>();
            tableProp.Name = "IfcPropertyTableValue:Sound";
            foreach (IfcReal item in definingValues)
            { tableProp.DefiningValues.Add(item); }
            foreach (IfcReal item in definedValues)
            { tableProp.DefinedValues.Add(item); }

            // A context-dependent unit named "dB" with every dimensional exponent zero, used as
            // the unit of the defined values.
            IfcContextDependentUnit dbunit = model.Instances.New<IfcContextDependentUnit>();
            IfcDimensionalExponents de = model.Instances.New<IfcDimensionalExponents>();
            de.LengthExponent = 0;
            de.MassExponent = 0;
            de.TimeExponent = 0;
            de.ElectricCurrentExponent = 0;
            de.ThermodynamicTemperatureExponent = 0;
            de.AmountOfSubstanceExponent = 0;
            de.LuminousIntensityExponent = 0;
            dbunit.Dimensions = de;
            dbunit.UnitType = IfcUnitEnum.FREQUENCYUNIT;
            dbunit.Name = "dB";
            tableProp.DefinedUnit = dbunit;



            List<IfcLabel> colours = new List<IfcLabel>() { "Red", "Green", "Blue", "Pink", "White", "Black" };
            // Six label values, kept in list order.
            IfcPropertyListValue listProp = model.Instances.New<IfcPropertyListValue>();
            listProp.Name = "IfcPropertyListValue:Colours";
            foreach (IfcLabel item in colours)
            { listProp.ListValues.Add(item); }

            IfcMaterial brick = model.Instances.New<IfcMaterial>();
            brick.Name = "Brick";
            IfcPropertyReferenceValue materialProp = model.Instances.New<IfcPropertyReferenceValue>();
            materialProp.Name = "IfcPropertyReferenceValue:Material";
            materialProp.PropertyReference = brick;



            // Brick is reused here in the material list and below as the material of the 100-thick
            // layer that materialLayerProp references.
            IfcMaterialList itemList = model.Instances.New<IfcMaterialList>();
            itemList.Materials.Add(brick);
            IfcMaterial cavity = model.Instances.New<IfcMaterial>();
            cavity.Name = "Cavity";
            itemList.Materials.Add(cavity);
            IfcMaterial block = model.Instances.New<IfcMaterial>();
            block.Name = "Block";
            itemList.Materials.Add(block);
            IfcMaterialLayer layer = model.Instances.New<IfcMaterialLayer>();
            layer.Material = brick;
            layer.LayerThickness = 100;
            IfcPropertyReferenceValue materialLayerProp = model.Instances.New<IfcPropertyReferenceValue>();
            materialLayerProp.Name = "IfcPropertyReferenceValue:MaterialLayer";
            materialLayerProp.PropertyReference = layer;

            // The document name strips folder and extension from m_fileName, while Location keeps
            // the full value.
            IfcDocumentReference doc = model.Instances.New<IfcDocumentReference>();
            doc.Name = System.IO.Path.GetFileNameWithoutExtension(m_fileName);
            doc.Location = m_fileName;
            IfcPropertyReferenceValue documentProp = model.Instances.New<IfcPropertyReferenceValue>();
            documentProp.Name = "IfcPropertyReferenceValue:Document";
            documentProp.PropertyReference = doc;

            // The time step set below is 7 × 24 × 60 × 60 = 604800 seconds, one week.
            IfcRegularTimeSeries ifcRegularTimeSeries = model.Instances.New<IfcRegularTimeSeries>();
            ifcRegularTimeSeries.Name = "Regular Time Series";
            ifcRegularTimeSeries.Description = "Time series of events";
            ifcRegularTimeSeries.TimeSeriesDataType = IfcTimeSeriesDataTypeEnum.CONTINUOUS;
            ifcRegularTimeSeries.DataOrigin = IfcDataOriginEnum.MEASURED;

            // Weeks are an absolute unit despite differing in number of days so can be specified in both
            ifcRegularTimeSeries.TimeStep = new IfcTimeMeasure(7 * 24 * 60 * 60);

            IfcPropertyReferenceValue docTimeSeries = model.Instances.New<IfcPropertyReferenceValue>();
            docTimeSeries.Name = "IfcPropertyReferenceValue:TimeSeries";
            docTimeSeries.PropertyReference = ifcRegularTimeSeries;

            // Wrapped in a reference-value property just below, like the telecom address after it.
            IfcPostalAddress address = model.Instances.New<IfcPostalAddress>();
            address.InternalLocation = "Room 101";
            address.AddressLines.AddRange(new[] { new IfcLabel("1 Sample Street"), new IfcLabel("Westend") });
            address.Town = "Exampletown";
            address.PostalCode = "AB1 2CD";
            IfcPropertyReferenceValue addressProp = model.Instances.New<IfcPropertyReferenceValue>();
            addressProp.Name = "IfcPropertyReferenceValue:Address";
            addressProp.PropertyReference = address;

            IfcTelecomAddress telecomAddress = model.Instances.New<IfcTelecomAddress>();
            telecomAddress.TelephoneNumbers.Add(new IfcLabel("01000 0000000"));
            telecomAddress.ElectronicMailAddresses.Add(new IfcLabel("info@company.example"));
            IfcPropertyReferenceValue telecomProp = model.Instances.New<IfcPropertyReferenceValue>();
            telecomProp.Name = "IfcPropertyReferenceValue:Telecom";
            telecomProp.PropertyReference = telecomAddress;

            //it needs to be put in a named set of properties
            IfcPropertySet pSet = model.Instances.New<IfcPropertySet>();
            pSet.Name = "Test:IfcPropertySet";
            pSet.Description = "Property Set";
            // A fresh GUID; the set reaches the wall only through the relation created below.
            pSet.GlobalId = IfcGloballyUniqueIdCreateGUID();

            //add the properties 
            pSet.HasProperties.Add(intProps);
            pSet.HasProperties.Add(boundedProp);
            pSet.HasProperties.Add(tableProp);
            pSet.HasProperties.Add(listProp);
            pSet.HasProperties.Add(materialProp);
            pSet.HasProperties.Add(materialLayerProp);
            pSet.HasProperties.Add(documentProp);
            pSet.HasProperties.Add(docTimeSeries);
            pSet.HasProperties.Add(addressProp);
            pSet.HasProperties.Add(telecomProp);
            //relate the property set to our wall. We can relate the property to more than one object if needed, hence has plural verb name
            IfcRelDefinesByProperties rel = model.Instances.New<IfcRelDefinesByProperties>();
            rel.Name = "Property Association";
            rel.Description = "IfcPropertySet associated to wall";

            rel.GlobalId = IfcGloballyUniqueIdCreateGUID();
            // The as-cast gives the wall as the IFC 2x3 object type that RelatedObjects holds.
            rel.RelatedObjects.Add(wall as IfcObject);
            rel.RelatingPropertyDefinition = pSet;
        }

        /// <summary>
        /// Builds three quantities, groups them in an IfcElementQuantity and attaches it to the
        /// wall with IfcRelDefinesByProperties, in the same way the property set is attached.
        /// </summary>
        private static void CreateElementQuantity(IfcStore model, IfcWallStandardCase wall)
        {
            // A length quantity of 100 in millimetres, with its unit set directly on the quantity.
            IfcQuantityLength quantAreaProp = model.Instances.New<IfcQuantityLength>();
            quantAreaProp.Name = "IfcQuantityArea:Area";
            quantAreaProp.Description = "";
            IfcSIUnit sArea = model.Instances.New<IfcSIUnit>();
            sArea.UnitType = IfcUnitEnum.LENGTHUNIT;
            sArea.Prefix = IfcSIPrefix.MILLI;
            sArea.Name = IfcSIUnitName.METRE;
            quantAreaProp.Unit = sArea;
            quantAreaProp.LengthValue = 100;
            // A context-dependent length unit (length exponent 1, all others 0), used as the unit
            // of the count of 12.
            IfcContextDependentUnit ccUnit = model.Instances.New<IfcContextDependentUnit>();
            IfcDimensionalExponents de = model.Instances.New<IfcDimensionalExponents>();
            de.LengthExponent = (long)1;
            de.MassExponent = 0;
            de.TimeExponent = 0;
            de.ElectricCurrentExponent = 0;
            de.ThermodynamicTemperatureExponent = 0;
            de.AmountOfSubstanceExponent = 0;
            de.LuminousIntensityExponent = 0;
            ccUnit.Dimensions = de;
            ccUnit.UnitType = IfcUnitEnum.LENGTHUNIT;
            ccUnit.Name = "Elephants";
            IfcQuantityCount countQtyProp = model.Instances.New<IfcQuantityCount>();
            countQtyProp.Name = "IfcQuantityCount:Elephant";
            countQtyProp.CountValue = 12;
            countQtyProp.Unit = ccUnit;

            // A conversion-based unit named "Inch", defined as 25.4 millimetres; the length of 24
            // below in this unit is 24 × 25.4 = 609.6 mm.
            IfcConversionBasedUnit ic = model.Instances.New<IfcConversionBasedUnit>();
            IfcMeasureWithUnit imu = model.Instances.New<IfcMeasureWithUnit>();
            imu.ValueComponent = new IfcRatioMeasure(25.4);
            IfcSIUnit siu = model.Instances.New<IfcSIUnit>();
            siu.UnitType = IfcUnitEnum.LENGTHUNIT;
            siu.Prefix = IfcSIPrefix.MILLI;
            siu.Name = IfcSIUnitName.METRE;
            imu.UnitComponent = siu;
            ic.ConversionFactor = imu;

            IfcDimensionalExponents de2 = model.Instances.New<IfcDimensionalExponents>();
            de2.LengthExponent = (long)1;
            de2.MassExponent = 0;
            de2.TimeExponent = 0;
            de2.ElectricCurrentExponent = 0;
            de2.ThermodynamicTemperatureExponent = 0;
            de2.AmountOfSubstanceExponent = 0;
            de2.LuminousIntensityExponent = 0;
            ic.Dimensions = de2;
            ic.UnitType = IfcUnitEnum.LENGTHUNIT;
            ic.Name = "Inch";

            IfcQuantityLength lengthQtyProp = model.Instances.New<IfcQuantityLength>();
            lengthQtyProp.Name = "IfcQuantityLength:Length";
            lengthQtyProp.Description = "";
            lengthQtyProp.Unit = ic;
            lengthQtyProp.LengthValue = 24;

            IfcElementQuantity eQ = model.Instances.New<IfcElementQuantity>();
            eQ.Name = "Test:IfcElementQuantity";
            eQ.Description = "Measurement quantity";
            eQ.GlobalId = IfcGloballyUniqueIdCreateGUID();
            eQ.Quantities.Add(quantAreaProp);
            eQ.Quantities.Add(countQtyProp);
            eQ.Quantities.Add(lengthQtyProp);

            //relate the element quantity to our wall. We can relate the quantity to more than one object if needed, hence has plural verb name
            IfcRelDefinesByProperties rel2 = model.Instances.New<IfcRelDefinesByProperties>();
            rel2.Name = "Area Association";
            rel2.Description = "IfcElementQuantity associated to wall";

            rel2.GlobalId = IfcGloballyUniqueIdCreateGUID();
            rel2.RelatedObjects.Add(wall as IfcObject);
            rel2.RelatingPropertyDefinition = eQ;
        }

        /// <summary>
        /// Writes only the STEP header: the view definition, the implementation level "2;1", the
        /// file name without extension and the originating system. It uses the static store, so the
        /// store must exist first.
        /// </summary>
        private static void AddHeader()
        {
            m_ifcModel.Header.FileDescription.Description.Add("ViewDefinition[CoordinationView_V2.0]");
            m_ifcModel.Header.FileDescription.ImplementationLevel = "2;1";
            m_ifcModel.Header.FileName.Name = Path.GetFileNameWithoutExtension(m_fileName);
            m_ifcModel.Header.FileName.OriginatingSystem = "PriteZa Gmbh";
        }
        /// <summary>
        /// Creates the person, organisation and application and the single owner history that the
        /// project, site, building, storey, walls, proxies and aggregation relations reference;
        /// doors, windows and openings copy it from their wall. It sets m_project.OwnerHistory, so
        /// the project has to exist first.
        /// </summary>
        private static void AddHistory()
        {
            //now we need to say who we are, first specify a person
            IfcPerson person = m_ifcModel.Instances.New<IfcPerson>();
            person.FamilyName = "MyFamilyName";
            //then the organisation the person works for
            IfcOrganization organisation = m_ifcModel.Instances.New<IfcOrganization>();
            organisation.Name = "MyOrganization";
            //Now we need to put these together
            IfcPersonAndOrganization personAndOrganization = m_ifcModel.Instances.New<IfcPersonAndOrganization>();
            personAndOrganization.ThePerson = person;
            personAndOrganization.TheOrganization = organisation;

            // now describe this application
            IfcApplication application = m_ifcModel.Instances.New<IfcApplication>();
            application.ApplicationDeveloper = organisation;
            application.Version = Priteza.Framework.ProductVersionInfo.ProductVersion;
            application.ApplicationFullName = "PriteZa Premium";
            application.ApplicationIdentifier = "PriteZa Premium";

            //Describe who owns the changes to the model, we do this through the OwnerHistory
            //Every model element must carry a reference to the owner and the application which recorded the change
            //a single instance of the Application owner should be created and referenced by all model elements
            //OwningUser, OwningApplication and CreationDate are compulsory fields
            ownerHistory = m_ifcModel.Instances.New<IfcOwnerHistory>();
            ownerHistory.OwningUser = personAndOrganization;
            ownerHistory.OwningApplication = application;
            ownerHistory.ChangeAction = IfcChangeActionEnum.ADDED;
            // CreationDate is the current time as a Unix timestamp, set once, so every element
            // that references this history carries the time the exporter was constructed.
            ownerHistory.CreationDate = DateTime.Now.ToUnixTime();


            m_project.OwnerHistory = ownerHistory;
        }
        /// <summary>
        /// Creates one IfcRelAggregates from relatingObject to all relatedObjects and returns it
        /// through the out parameter. Any exception is caught and dropped, leaving relAggregates
        /// null if creation failed or partly filled if a later assignment failed; no caller here
        /// reads the out value.
        /// </summary>
        private static void CreateIfcRelAggregates(string globalId, string relName, string relDescription,
          IIfcObjectDefinition relatingObject, IIfcObjectDefinition[] relatedObjects, out IIfcRelAggregates relAggregates)
        {
            relAggregates = null;
            try
            {
                relAggregates = m_ifcModel.Instances.New<Xbim.Ifc2x3.Kernel.IfcRelAggregates>();
                relAggregates.GlobalId = globalId;
                relAggregates.OwnerHistory = ownerHistory;
                relAggregates.Name = relName;
                relAggregates.Description = relDescription;
                relAggregates.RelatingObject = relatingObject;
                relAggregates.RelatedObjects.AddRange(relatedObjects);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Builds the project's 3D model context with precision 1e-7 in model units and a world
        /// coordinate system at the origin with X (1, 0, 0) and Z (0, 0, 1), then a Body subcontext
        /// for model views whose parent is that context. Exceptions are caught and ignored, leaving
        /// the static fields set only as far as the code got.
        /// </summary>
        public static void CreateGlobalContext()
        {
            try
            {
                parentContext = m_ifcModel.Instances.New<Xbim.Ifc2x3.RepresentationResource.IfcGeometricRepresentationContext>();
                ifcGeometricRepresentationSubContext = m_ifcModel.Instances.New<Xbim.Ifc2x3.RepresentationResource.IfcGeometricRepresentationSubContext>();
                parentContext.ContextIdentifier = "Project";
                parentContext.ContextType = "Model";
                parentContext.CoordinateSpaceDimension = 3;
                parentContext.Precision = 0.0000001;


                IIfcCartesianPoint ifcCartesianPoint;
                CreateIfcCartesianPoint(new double[] { 0, 0, 0 }, out ifcCartesianPoint);
                IIfcDirection refDirection = m_ifcModel.Instances.New<Xbim.Ifc2x3.GeometryResource.IfcDirection>();
                refDirection.DirectionRatios.Add(1);
                refDirection.DirectionRatios.Add(0);
                refDirection.DirectionRatios.Add(0);
                IIfcDirection axisDir = m_ifcModel.Instances.New<Xbim.Ifc2x3.GeometryResource.IfcDirection>();
                axisDir.DirectionRatios.Add(0);
                axisDir.DirectionRatios.Add(0);
                axisDir.DirectionRatios.Add(1);
                IIfcAxis2Placement3D ifcAxis2Placement3D = m_ifcModel.Instances.New<Xbim.Ifc2x3.GeometryResource.IfcAxis2Placement3D>();
                ifcAxis2Placement3D.Location = ifcCartesianPoint;
                ifcAxis2Placement3D.Axis = axisDir;
                ifcAxis2Placement3D.RefDirection = refDirection;
                parentContext.WorldCoordinateSystem = ifcAxis2Placement3D;


                // The identifier "Body" matches the RepresentationIdentifier used by the wall,
                // door, window and opening shapes.
                ifcGeometricRepresentationSubContext.ContextIdentifier = "Body";
                ifcGeometricRepresentationSubContext.TargetView = IfcGeometricProjectionEnum.MODEL_VIEW;
                ifcGeometricRepresentationSubContext.ParentContext = parentContext;
                ifcGeometricRepresentationSubContext.ContextType = "Model";
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Assigns millimetres for length, kilograms for mass, radians for plane angles, and mm²
        /// and mm³ for area and volume, since an SI prefix applies to the base metre. Lengths
        /// without their own unit, such as wall sizes and the layer offset, are therefore
        /// millimetres. Exceptions are caught and ignored.
        /// </summary>
        public static void CreateUnits()
        {
            try
            {
                IIfcUnitAssignment ifcUnitAssignment = m_ifcModel.Instances.New<Xbim.Ifc2x3.MeasureResource.IfcUnitAssignment>();
                IIfcSIUnit ifcSIUnit1 = m_ifcModel.Instances.New<Xbim.Ifc2x3.MeasureResource.IfcSIUnit>();
                ifcSIUnit1.UnitType = IfcUnitEnum.LENGTHUNIT;
                ifcSIUnit1.Prefix = IfcSIPrefix.MILLI;
                ifcSIUnit1.Name = IfcSIUnitName.METRE;
                IIfcSIUnit ifcSIUnit2 = m_ifcModel.Instances.New<Xbim.Ifc2x3.MeasureResource.IfcSIUnit>();
                ifcSIUnit2.UnitType = IfcUnitEnum.MASSUNIT;
                ifcSIUnit2.Prefix = IfcSIPrefix.KILO;
                ifcSIUnit2.Name = IfcSIUnitName.GRAM;
                IIfcSIUnit ifcSIUnit3 = m_ifcModel.Instances.New<Xbim.Ifc2x3.MeasureResource.IfcSIUnit>();
                ifcSIUnit3.UnitType = IfcUnitEnum.PLANEANGLEUNIT;
                ifcSIUnit3.Name = IfcSIUnitName.RADIAN;
                IIfcSIUnit ifcSIUnit4 = m_ifcModel.Instances.New<Xbim.Ifc2x3.MeasureResource.IfcSIUnit>();
                ifcSIUnit4.UnitType = IfcUnitEnum.VOLUMEUNIT;
                ifcSIUnit4.Prefix = IfcSIPrefix.MILLI;
                ifcSIUnit4.Name = IfcSIUnitName.CUBIC_METRE;
                IIfcSIUnit ifcSIUnit5 = m_ifcModel.Instances.New<Xbim.Ifc2x3.MeasureResource.IfcSIUnit>();
                ifcSIUnit5.UnitType = IfcUnitEnum.AREAUNIT;
                ifcSIUnit5.Prefix = IfcSIPrefix.MILLI;
                ifcSIUnit5.Name = IfcSIUnitName.SQUARE_METRE;
                ifcUnitAssignment.Units.Add(ifcSIUnit1);
                ifcUnitAssignment.Units.Add(ifcSIUnit2);
                ifcUnitAssignment.Units.Add(ifcSIUnit3);
                ifcUnitAssignment.Units.Add(ifcSIUnit4);
                ifcUnitAssignment.Units.Add(ifcSIUnit5);
                m_project.UnitsInContext = ifcUnitAssignment;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Creates the site, places it at the context's world coordinate system with no parent
        /// placement, aggregates it under the project and registers the parent context with the
        /// project. Any exception is swallowed, so later steps can meet a site without a placement
        /// or link.
        /// </summary>
        public static void CreateSite()
        {
            try
            {
                site = m_ifcModel.Instances.New<Xbim.Ifc2x3.ProductExtension.IfcSite>();
                // Reads the context back through the subcontext, so CreateGlobalContext must have
                // run; when it succeeded, parentContext already held the same value.
                parentContext = ifcGeometricRepresentationSubContext.ParentContext;

                string ifcSiteName = "Site";

                IIfcAxis2Placement ifcAxis2Placement;
                IIfcLocalPlacement ifcLocalPlacement;


                // The site is named after the project, so a project "House" gives "House_Site".
                ifcSiteName = m_project.Name + "_Site";
                site.GlobalId = IfcGloballyUniqueIdCreateGUID();
                site.OwnerHistory = ownerHistory;
                site.Name = ifcSiteName;
                // The site's relative placement is the same axis-placement object as the context's
                // world coordinate system, shared by reference.
                ifcAxis2Placement = parentContext.WorldCoordinateSystem;
                ifcLocalPlacement = m_ifcModel.Instances.New<Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement>();
                ifcLocalPlacement.RelativePlacement = ifcAxis2Placement;
                site.ObjectPlacement = ifcLocalPlacement;
                IIfcSite[] ifcSites = new IIfcSite[] { site };
                IIfcRelAggregates ifcRelAggregates = null;
                CreateIfcRelAggregates(IfcGloballyUniqueIdCreateGUID(), "ProjectToObjects", "Project Decomposition", m_project, ifcSites, out ifcRelAggregates);
                m_project.RepresentationContexts.Add(parentContext);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Creates the building named after the project, places it relative to the site's placement
        /// with the world coordinate system object as its relative placement, and aggregates it
        /// under the site. Exceptions are caught and ignored.
        /// </summary>
        public static void CreateBuilding()
        {
            try
            {
                m_building = m_ifcModel.Instances.New<Xbim.Ifc2x3.ProductExtension.IfcBuilding>();
                string ifcBuildingName = "Building";
                IIfcObjectPlacement ifcObjectPlacement;
                IIfcAxis2Placement ifcAxis2Placement;
                IIfcLocalPlacement ifcLocalPlacement;

                ifcBuildingName = m_project.Name + "_Building";
                m_building.GlobalId = IfcGloballyUniqueIdCreateGUID();
                m_building.OwnerHistory = ownerHistory;
                m_building.Name = ifcBuildingName;
                m_building.Description = "Building";
                m_building.ObjectType = "Filter";
                m_building.Representation = ifcGeometricRepresentationSubContext.RepresentationsInContext as IIfcProductRepresentation;
                m_building.CompositionType = IfcElementCompositionEnum.ELEMENT;
                // Reusing the one axis placement at the origin puts the building exactly at the
                // site's position.
                ifcObjectPlacement = site.ObjectPlacement;
                ifcAxis2Placement = parentContext.WorldCoordinateSystem;
                ifcLocalPlacement = m_ifcModel.Instances.New<Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement>();
                ifcLocalPlacement.PlacementRelTo = ifcObjectPlacement;
                ifcLocalPlacement.RelativePlacement = ifcAxis2Placement;
                m_building.ObjectPlacement = ifcLocalPlacement;
                IIfcBuilding[] ifcBuildings = new IIfcBuilding[] { m_building };
                IIfcRelAggregates ifcRelAggregates = null;
                CreateIfcRelAggregates(IfcGloballyUniqueIdCreateGUID(), "SiteToObjects", "Site Decomposition", site, ifcBuildings, out ifcRelAggregates);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Creates the storey under the building in the same way the building sits under the site.
        /// It has no catch, so if m_building or the contexts were not set, the exception leaves the
        /// constructor.
        /// </summary>
        public static void CreateBuildingStorey()
        {
            ifcBuildingStorey = m_ifcModel.Instances.New<Xbim.Ifc2x3.ProductExtension.IfcBuildingStorey>();
            ifcBuildingStorey.Name = m_project.Name + "_BuildingStorey";
            ifcBuildingStorey.Description = "BuildingStorey";
            ifcBuildingStorey.ObjectType = "Filter";
            ifcBuildingStorey.GlobalId = IfcGloballyUniqueIdCreateGUID();
            ifcBuildingStorey.OwnerHistory = ownerHistory;
            ifcBuildingStorey.Representation = ifcGeometricRepresentationSubContext.RepresentationsInContext as IIfcProductRepresentation;
            ifcBuildingStorey.CompositionType = IfcElementCompositionEnum.ELEMENT;
            IIfcObjectPlacement ifcObjectPlacement = m_building.ObjectPlacement;
            IIfcAxis2Placement ifcAxis2Placement = parentContext.WorldCoordinateSystem;
            IIfcLocalPlacement ifcLocalPlacement = m_ifcModel.Instances.New<Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement>();
            ifcLocalPlacement.PlacementRelTo = ifcObjectPlacement;
            ifcLocalPlacement.RelativePlacement = ifcAxis2Placement;
            ifcBuildingStorey.ObjectPlacement = ifcLocalPlacement;
            IIfcBuildingStorey[] ifcBuildingStoreys = new IIfcBuildingStorey[] { ifcBuildingStorey };
            IIfcRelAggregates ifcRelAggregates = null;
            CreateIfcRelAggregates(IfcGloballyUniqueIdCreateGUID(), "BuildingToStorey", "Building Decomposition", m_building, ifcBuildingStoreys, out ifcRelAggregates);
        }
        /// <summary>
        /// Reads exactly the first three entries, so the array needs at least three and extra
        /// entries are ignored. Like all the builders below, it writes to the static store and
        /// needs an open transaction.
        /// </summary>
        private static void CreateIfcCartesianPoint(double[] Pt, out IIfcCartesianPoint ifcCartesianPoint)
        {
            ifcCartesianPoint = m_ifcModel.Instances.New<Xbim.Ifc2x3.GeometryResource.IfcCartesianPoint>();
            ifcCartesianPoint.Coordinates.Add(Pt[0]);
            ifcCartesianPoint.Coordinates.Add(Pt[1]);
            ifcCartesianPoint.Coordinates.Add(Pt[2]);
        }
        /// <summary>
        /// Same as the array overload, taking X, Y and Z from the point.
        /// </summary>
        private static void CreateIfcCartesianPoint(Point3DF Pt, out IIfcCartesianPoint ifcCartesianPoint)
        {
            ifcCartesianPoint = m_ifcModel.Instances.New<Xbim.Ifc2x3.GeometryResource.IfcCartesianPoint>();
            ifcCartesianPoint.Coordinates.Add(Pt.X);
            ifcCartesianPoint.Coordinates.Add(Pt.Y);
            ifcCartesianPoint.Coordinates.Add(Pt.Z);
        }
        /// <summary>
        /// The helpers from here to CreateProductDefShape form one chain: triangle points to poly
        /// loop, outer bound, face, closed shell, faceted boundary representation, shape
        /// representation and product shape. Each one creates a single entity and fills it.
        /// </summary>
        private static void CreateIfcPolyLoop(IIfcCartesianPoint[] ifcCartesianPoints, out IIfcPolyLoop ifcPolyLoop)
        {
            ifcPolyLoop = m_ifcModel.Instances.New<Xbim.Ifc2x3.TopologyResource.IfcPolyLoop>();
            ifcPolyLoop.Polygon.AddRange(ifcCartesianPoints);
        }
        private static void CreateIfcFaceBound(IIfcPolyLoop ifcPolyLoop, out IIfcFaceOuterBound ifcFaceOuterBound)
        {
            ifcFaceOuterBound = m_ifcModel.Instances.New<Xbim.Ifc2x3.TopologyResource.IfcFaceOuterBound>();
            ifcFaceOuterBound.Bound = ifcPolyLoop;
            // Orientation true keeps the loop's point order as the face's orientation.
            ifcFaceOuterBound.Orientation = true;
        }
        private static void CreateIfcFace(IIfcFaceOuterBound[] ifcFaceBound, out IIfcFace ifcFace)
        {
            ifcFace = m_ifcModel.Instances.New<Xbim.Ifc2x3.TopologyResource.IfcFace>();
            ifcFace.Bounds.AddRange(ifcFaceBound);
        }
        private static void CreateIfcClosedShell(IIfcFace[] ifcFaces, out IIfcClosedShell ifcClosedShell)
        {
            ifcClosedShell = m_ifcModel.Instances.New<Xbim.Ifc2x3.TopologyResource.IfcClosedShell>();
            ifcClosedShell.CfsFaces.AddRange(ifcFaces);
        }
        private static void CreateIfcFacetedBrep(IIfcClosedShell ifcClosedShell, out IIfcFacetedBrep ifcFacetedBrep)
        {
            ifcFacetedBrep = m_ifcModel.Instances.New<Xbim.Ifc2x3.GeometricModelResource.IfcFacetedBrep>();
            ifcFacetedBrep.Outer = ifcClosedShell;
        }
        /// <summary>
        /// Only Items is set; no context, identifier or type is given to this representation.
        /// </summary>
        public static void CreateIfcShapeRepresentation(IIfcFacetedBrep[] ifcFacetedBreps, out IIfcShapeRepresentation ifcShapeRepresentation)
        {
            ifcShapeRepresentation = m_ifcModel.Instances.New<Xbim.Ifc2x3.RepresentationResource.IfcShapeRepresentation>();
            ifcShapeRepresentation.Items.AddRange(ifcFacetedBreps);
        }
        public static void CreateProductDefShape(IIfcShapeRepresentation[] ifcShapeRepresentations, out IIfcProductDefinitionShape ifcProductDefinitionShape)
        {
            ifcProductDefinitionShape = m_ifcModel.Instances.New<Xbim.Ifc2x3.RepresentationResource.IfcProductDefinitionShape>();
            ifcProductDefinitionShape.Representations.AddRange(ifcShapeRepresentations);
        }
        /// <summary>
        /// The three lists are parallel: entry j of indexesList indexes points and normals in entry
        /// j of the other two, and each index triple becomes one triangular face with its own new
        /// points. Indices [0, 1, 2, 2, 1, 3] give two faces; a count not divisible by three fails
        /// when i + 1 or i + 2 runs past the end. An empty indexesList gives an empty face list.
        /// </summary>
        private static List<IIfcFace> CreateIfcIndexedFaces(List<Point3DFCollection> pointsList, List<Int32Collection> indexesList, List<Vector3DFCollection> vectorsList)
        {
            List<IIfcFace> ifcFaces = new List<IIfcFace>();
            for (int j = 0; j < indexesList.Count; j++)
            {
                Int32Collection IndexUp = indexesList[j];
                Point3DFCollection VerticesUp = pointsList[j];
                Vector3DFCollection NormalsUp = vectorsList[j];
                for (int i = 0; i < IndexUp.Count; i += 3)
                {
                    // A transaction is opened and committed per triangle, so a mesh of n triangles
                    // means n commits.
                    using (ITransaction txn = m_ifcModel.BeginTransaction(""))
                    {
                        IIfcCartesianPoint ifcCartesianPoint;
                        IIfcPolyLoop ifcPolyLoop;
                        IIfcFaceOuterBound ifcFaceOuterBound;
                        IIfcFaceOuterBound[] ifcFaceOuterBoundTemp;
                        List<IIfcCartesianPoint> ifcCartesianPointsList = new List<IIfcCartesianPoint>();
                        Point3DF c0 = VerticesUp[IndexUp[i]];
                        Point3DF c1 = VerticesUp[IndexUp[i + 1]];
                        Point3DF c2 = VerticesUp[IndexUp[i + 2]];
                        Vector3DF Normal = NormalsUp[IndexUp[i]];
                        CreateIfcCartesianPoint(c0, out ifcCartesianPoint);
                        ifcCartesianPointsList.Add(ifcCartesianPoint);
                        CreateIfcCartesianPoint(c1, out ifcCartesianPoint);
                        ifcCartesianPointsList.Add(ifcCartesianPoint);
                        CreateIfcCartesianPoint(c2, out ifcCartesianPoint);
                        ifcCartesianPointsList.Add(ifcCartesianPoint);
                        CreateIfcPolyLoop(ifcCartesianPointsList.ToArray(), out ifcPolyLoop);
                        CreateIfcFaceBound(ifcPolyLoop, out ifcFaceOuterBound);
                        IIfcFace ifcFace;
                        ifcFaceOuterBoundTemp = new IIfcFaceOuterBound[] { ifcFaceOuterBound };
                        CreateIfcFace(ifcFaceOuterBoundTemp, out ifcFace);
                        ifcFaces.Add(ifcFace);
                        txn.Commit();
                    }
                }
            }
            return ifcFaces;
        }
        /// <summary>
        /// Turns the triangle lists into faces first, in their own transactions. Then, in one
        /// transaction, it wraps all the faces in a single closed shell and faceted brep, gives
        /// that to a new building element proxy, places the proxy and aggregates it under the
        /// storey.
        /// </summary>
        public void CreateBuildingElementProxy(string name, Point3D location,
                                Priteza.Geom2D.Vector2D vector,
                                List<Point3DFCollection> pointsList, List<Int32Collection> indexesList,
                                List<Vector3DFCollection> vectorsList, string description = null)
        {
            //create IfcFaces out of pointsList, indexesList and vectorsList
            List<IIfcFace> ifcFaces = CreateIfcIndexedFaces(pointsList, indexesList, vectorsList);

            using (ITransaction txn = m_ifcModel.BeginTransaction("Initialise Model"))
            {
                IIfcClosedShell ifcClosedShell;
                CreateIfcClosedShell(ifcFaces.ToArray(), out ifcClosedShell);
                IIfcFacetedBrep ifcFacetedBrep;
                CreateIfcFacetedBrep(ifcClosedShell, out ifcFacetedBrep);
                IIfcShapeRepresentation ifcShapeRepresentation;
                IIfcFacetedBrep[] ifcFacetedBrepItems = new IIfcFacetedBrep[] { ifcFacetedBrep };
                CreateIfcShapeRepresentation(ifcFacetedBrepItems, out ifcShapeRepresentation);
                IIfcProductDefinitionShape ifcProductDefinitionShape;
                IIfcShapeRepresentation[] ifcShapeRepresentations = new IIfcShapeRepresentation[] { ifcShapeRepresentation };
                CreateProductDefShape(ifcShapeRepresentations, out ifcProductDefinitionShape);

                //create ifcbuildingElementProxy with geometry ifcProductDefinitionShape
                IIfcBuildingElementProxy ifcBuildingElementProxy;
                ifcBuildingElementProxy = m_ifcModel.Instances.New<Xbim.Ifc2x3.ProductExtension.IfcBuildingElementProxy>();
                // The shared counter gives names such as "Chair_0" and then "Chair_1" for repeated
                // calls with the same name.
                ifcBuildingElementProxy.Name = string.Format("{0}_{1}",name,objectCouter++);
                ifcBuildingElementProxy.Description = description;
                ifcBuildingElementProxy.GlobalId = IfcGloballyUniqueIdCreateGUID();
                ifcBuildingElementProxy.OwnerHistory = ownerHistory;
                IIfcLocalPlacement ifcLocalPlacementFather1 = (IIfcLocalPlacement)ifcBuildingStorey.ObjectPlacement;
                ifcBuildingElementProxy.Representation = ifcProductDefinitionShape;
                IIfcCartesianPoint ifcCartesianPoint;
                // The location is in world coordinates, because the placement below has no
                // PlacementRelTo.
                CreateIfcCartesianPoint(new double[] { location.X, location.Y, location.Z }, out ifcCartesianPoint);

                IIfcLocalPlacement ifcLocalPlacement = m_ifcModel.Instances.New<Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement>();
                IIfcAxis2Placement3D iaxis = m_ifcModel.Instances.New<Xbim.Ifc2x3.GeometryResource.IfcAxis2Placement3D>();
                iaxis.Location = ifcCartesianPoint;
                // The 2D vector becomes local X with zero Z, and Axis keeps local Z vertical, so
                // the proxy turns only in plan.
                iaxis.RefDirection = m_ifcModel.Instances.New<Xbim.Ifc2x3.GeometryResource.IfcDirection>();
                iaxis.RefDirection.DirectionRatios.Add(vector.X);
                iaxis.RefDirection.DirectionRatios.Add(vector.Y);
                iaxis.RefDirection.DirectionRatios.Add(0);
                iaxis.Axis = m_ifcModel.Instances.New<Xbim.Ifc2x3.GeometryResource.IfcDirection>();
                iaxis.Axis.DirectionRatios.Add(0);
                iaxis.Axis.DirectionRatios.Add(0);
                iaxis.Axis.DirectionRatios.Add(1);
                ifcLocalPlacement.RelativePlacement = iaxis;
                ifcBuildingElementProxy.ObjectPlacement = ifcLocalPlacement;
                IIfcObject[] ifcObjects = new IIfcObject[] { ifcBuildingElementProxy };
                IIfcRelAggregates ifcRelAggregates = null;
                CreateIfcRelAggregates(IfcGloballyUniqueIdCreateGUID(), "StructureToElements", "Elements contained in the structure",
                    ifcBuildingStorey, ifcObjects, out ifcRelAggregates);
                txn.Commit();
            }
        }

        /// <summary>
        /// Closes the static store that every instance shares, so disposing one exporter closes the
        /// model for the others too.
        /// </summary>
        public void Dispose()
        {
            m_ifcModel.Close();
        }
        /// <summary>
        /// Used for every GlobalId assigned in this file, relations included.
        /// </summary>
        public static IfcGloballyUniqueId IfcGloballyUniqueIdCreateGUID()
        {
            // A new random GUID is made on every call, so an element exported twice gets two
            // different GlobalIds.
            // The Guid converts to the 22-character compressed form.
            return Guid.NewGuid();
        }
    }
}
