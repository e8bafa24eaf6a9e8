/*
 * Provides the browser's static operations on sanitary catalogues. It deletes series and objects
 * from SaniLib manufacturer databases, removing variation groups, thumbnails and texture files
 * that are no longer referenced. It finds or creates series by folder name and pastes objects into
 * a series. It builds preview geometry with movable parts posed, and handles selection-basket,
 * property-dialog, export and drag-and-drop helpers. Per-brand database managers come from the
 * shared SaniDBManager.Instance, and each write that completes ends by stamping the brand's
 * Updated time through updateBrandUpdateInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using Priteza.ElneNo;

using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Sani;

using Priteza.Framework.DB.Sani;
using Priteza.Framework.Document;
using ConnectionPoint = Priteza.Datamodel.Sani.ConnectionPoint;

namespace SanitaryBrowser
{
    #region CustomObjectOperation

    class SanitaryObjectOperations
    {
        /// <summary>
        /// Handles only SaniSanitarySeries wrappers; any other series returns false at once. Each
        /// object is removed through DeleteSanitaryObject before the series row is removed. That
        /// method catches its own errors and returns false, so one failing object is logged and the
        /// loop goes on with the rest.
        /// </summary>
        public static bool DeleteSanitarySeries(ISanitarySeries series)
        {
            SaniSanitarySeries ss = series as SaniSanitarySeries;
            if (ss == null)
            {
                return false;
            }

            try
            {
                // The manufacturer manager is picked by the series' own DBInfo, so objects and the
                // series row are deleted from the same brand database.
                SaniManufacturerDBManager db = SaniDBManager.Instance.GetManufacturerDBManager(ss.Series.DBInfo);

                List<SaniObject> objs = db.GetSaniObjects(ss.Series);
                foreach (SaniObject obj in objs)
                {
                    DeleteSanitaryObject(obj);
                }

                db.DeleteSeries(ss.Series);
                // Runs only when the series row was deleted without an exception; the brand is
                // taken from the wrapper's Database.
                updateBrandUpdateInfo(series.Database.BrandID);
            }
            catch (Exception exc)
            {
                // Objects deleted before the exception stay deleted; the caller just gets false.
                Priteza.Framework.Diagnostics.ErrorManager.Report("CustomObjectOperation::DeleteSeries()", exc);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the chosen file's full path, or String.Empty when the dialog is closed with
        /// anything other than OK.
        /// </summary>
        public static String BrowseGeometryFile()
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // The filter is label|pattern pairs. The first pair joins every supported extension so
            // the dialog opens showing all importable files, and the last pair allows any file.
            string formatString = @"All support formats|*.3ds;*.obj;*.dae;*.xml;*.x;*.b3d;*.wrl;*.wrz;*.stl;*.dxf;*.dwg;*.veltaza;*.v3db;*.skp;*.ifc;*.fbx;*.glb;*.gltf|Autodesk FBX (*.fbx)|*.fbx|GLTF (*.glb;*.gltf)|*.glb;*.gltf|Autodesk 3D Studio (*.3ds)|*.3ds|AutoCAD Drawing (*.dwg)|*.dwg|DXF (*.dxf)|*.dxf|WaveFront Object (*.obj)|*.obj|COLLADA (*.dae;*.xml)|*.dae;*.xml|STL 3D files (*.stl)|*.stl|DirectX (*.x)|*.x|Blitz3D (*.b3d)|*.b3d|WRML97 (*.wrl;*.wrz)|*.wrl;*.wrz|VeltaZa (*.VeltaZa)|*.VeltaZa|PriteZa files v3db (*.v3db)|*.v3db|SketchUp (*.skp)|*.skp|IFC (*.ifc)|*.ifc|All files (*.*)|*.*";

            openFileDialog1.Filter = formatString;
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return String.Empty;
            }
            return openFileDialog1.FileName;
        }

        /// <summary>
        /// Writes one ObjectConnection row to db for each usable connection point of the room
        /// object's sanitary item, linked to saniObject.ObjectID. A room object without a sanitary
        /// item adds nothing.
        /// </summary>
        private static void AddConnectionPoints(RoomObject roomObject, Priteza.Geom3D.Matrix4D globalMatrix, SaniObject saniObject, SaniManufacturerDBManager db)
        {
            ISanitary sanitary = roomObject.SanitaryObject;
            if (sanitary == null)
            {
                return;
            }
            // Points are gathered and inserted in a fixed order: sockets first, then the single
            // pin if present, then the sanitary connection points.
            List<Punkt> pnts = new List<Punkt>();
            pnts.AddRange(sanitary.Sockets);
            if (sanitary.Pin != null)
            {
                pnts.Add(sanitary.Pin);
            }
            pnts.AddRange(sanitary.SanitaryConnectionPoints);
            foreach (Punkt p in pnts)
            {
                // Null entries in any of the three sources are skipped.
                if (p != null)
                {
                    // The connection type comes from the runtime class: Socket and Pin map
                    // directly, and a SanitaryConnectionPoint supplies its own ConnectionType. A
                    // point of any other class is skipped by the continue.
                    ConnectionPointTypes t;
                    if (p is Socket)
                    {
                        t = ConnectionPointTypes.Socket;
                    }
                    else if (p is Pin)
                    {
                        t = ConnectionPointTypes.Pin;
                    }
                    else
                    {
                        SanitaryConnectionPoint p1 = p as SanitaryConnectionPoint;
                        if (p1 == null)
                        {
                            continue;
                        }
                        t = p1.ConnectionType;
                    }
                    // The point is converted from the room object's placement into coordinates
                    // relative to globalMatrix before it is stored.
                    ConnectionPoint cp = convertConnectionPoint(roomObject.GlobalMatrix, globalMatrix, p, t);
                    ObjectConnection oc = new ObjectConnection(0, saniObject.ObjectID, cp, ObjectConnectionTypes.Sanitary);
                    db.InsertObjectConnection(oc);
                }
            }
        }

        /// <summary>
        /// With a null newGlobalMatrix, the point's stored location and axes are returned
        /// unchanged. Otherwise location and both axes are passed through oldGlobalMatrix, and the
        /// location is then shifted by subtracting the translation row of newGlobalMatrix. For
        /// example, if the old matrix puts the point at (110, 0, 0) and the new matrix's
        /// translation row is (50, 0, 0), the result is (60, 0, 0).
        /// </summary>
        private static ConnectionPoint convertConnectionPoint(Priteza.Geom3D.Matrix4D oldGlobalMatrix, Priteza.Geom3D.Matrix4D newGlobalMatrix, Punkt p, ConnectionPointTypes type)
        {
            Priteza.Geom3D.Point3D loc = p.Location;
            Priteza.Geom3D.Vector3D ox = p.OrtX;
            Priteza.Geom3D.Vector3D oz = p.OrtZ;

            if (newGlobalMatrix != null)
            {
                ox = oldGlobalMatrix.Transform(p.OrtX);
                oz = oldGlobalMatrix.Transform(p.OrtZ);

                loc = oldGlobalMatrix.Transform(p.Location);
                // Only the translation entries [3,0], [3,1] and [3,2] of the new matrix are used,
                // and they are subtracted from the location only. The axes are direction vectors
                // and keep their transformed values.
                loc = new Priteza.Geom3D.Point3D(loc.X - newGlobalMatrix[3, 0], loc.Y - newGlobalMatrix[3, 1], loc.Z - newGlobalMatrix[3, 2]);
            }
            return new ConnectionPoint(0, loc, ox, oz, type);
        }

        /// <summary>
        /// The first item's database type decides the route for the whole list. For IDM, the list
        /// goes to IdmObjectsEditor in one call and its result is returned. Otherwise each item
        /// goes through DeleteSanitaryObject2, and true is returned whatever the individual
        /// results. An empty list returns true without doing anything.
        /// </summary>
        public static bool DeleteSanitaryObjects(IList<ISanitary> objects)
        {
            ISanitary first = objects.FirstOrDefault();
            if (first != null && first.DatabaseType == SanitaryDatabaseTypes.IDM)
            {
                return IdmObjectsEditor.Instance.DeleteSanitaryObjects(objects);
            }
            else
            {
                foreach (ISanitary san in objects)
                {
                    DeleteSanitaryObject2(san);
                }
            }

            return true;
        }

        public static bool DeleteSanitaryObject2(ISanitary sanitary)
        {
            if (sanitary == null)
            {
                return false;
            }

            // DRAMETRO tool objects and objects in read-only databases are never deleted.
            if (sanitary.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                return false;
            }

            if(sanitary.Series.Database.IsReadOnly)
            {
                return false;
            }

            // The null-conditional yields null when the item carries no SaniLib data, which leads
            // on to the IDM attempt below.
            SaniObject so = sanitary.GetSaniObjectData()?.SaniObject;
            if (so != null)
            {
                return DeleteSanitaryObject(so);
            }

            IDMObject idmObject = sanitary.GetIDMObjectData()?.IDMObject;
            // An item with neither SaniLib nor IDM data returns false.
            return idmObject != null ? IdmObjectsEditor.Instance.DeleteObjectItem2(idmObject) : false;
        }

        /// <summary>
        /// Deletes one SaniLib object and the data only it used. It returns false for a null
        /// object, an object without DBInfo, or any exception.
        /// </summary>
        private static bool DeleteSanitaryObject(SaniObject so)
        {
            if (so == null)
            {
                return false;
            }
            if (so.DBInfo == null)
            {
                return false;
            }
            try
            {
                SaniManufacturerDBManager db = SaniDBManager.Instance.GetManufacturerDBManager(so.DBInfo);

                // Texture names and both kinds of variation group are read by object id before
                // DeleteSaniObject runs. The cleanup after the row is gone depends on these lists.
                List<string> txtrFileNames = db.GetTextureFileNamesOfObject(so.ObjectID);
                List<MaterialVariationGroup> matVarGroups = db.GetMaterialVariationGroups(so.ObjectID);
                List<GeometryVariationGroup> geomVarGroups = db.GetGeometryVariationGroups(so.ObjectID);

                db.DeleteSaniObject(so.ObjectID);

                // A variation group is removed only if no remaining object still references it
                // once this object's row is gone, so groups shared with other objects survive.
                // Material groups also receive the texture names collected above.
                foreach (MaterialVariationGroup vg in matVarGroups)
                {
                    if (!db.HaveReferencesToVariationGroup(vg.VariationGroupID))
                    {
                        Priteza.Framework.Sanitary.ObjectBuilder.SaniDeleteHelper.DeleteMaterialVariationGroup(db, vg, txtrFileNames);
                    }
                }
                foreach (GeometryVariationGroup vg in geomVarGroups)
                {
                    if (!db.HaveReferencesToVariationGroup(vg.VariationGroupID))
                    {
                        Priteza.Framework.Sanitary.ObjectBuilder.SaniDeleteHelper.DeleteGeometryVariationGroup(db, vg);
                    }
                }

                // File.Exists returns false for a null or empty path, so an object without a
                // thumbnail name skips the delete.
                if (File.Exists(so.ThumbnailFileName))
                {
                    File.Delete(so.ThumbnailFileName);
                }

                // A texture file is deleted only when its name is non-empty and no other object in
                // the database still references it.
                foreach (var txtrFileName in txtrFileNames)
                {
                    if (!string.IsNullOrEmpty(txtrFileName) && !db.HaveReferencesToTexture(txtrFileName))
                    {
                        // The texture path is built as SaniDirectory, then the brand id, then a
                        // Textures folder, then the file name, for example
                        // <SaniDirectory>\<BrandID>\Textures\<name>.
                        string textureFile = Path.Combine(new string[] {
                    SaniDBManager.Instance.SaniDirectory,
                    so.DBInfo.BrandID,
                    "Textures",
                    txtrFileName});
                        if (File.Exists(textureFile))
                        {
                            File.Delete(textureFile);
                        }
                    }
                }

                updateBrandUpdateInfo(so.DBInfo.BrandID);
            }
            catch (Exception exc)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("CustomObjectOperation::DeleteSanitaryObject()", exc);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Looks up the series by its folder name, not its display name, and creates it the first
        /// time. DRAMETRO tool databases and non-SaniLib databases return null.
        /// </summary>
        public static ISanitarySeries GetOrCreateDefaultSeries(ISanitaryDatabase db)
        {
            if (db.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                return null;
            }

            SaniDatabase sDb = db as SaniDatabase;
            if (sDb == null)
            {
                return null;
            }

            SaniManufacturerDBManager manDB = SaniDBManager.Instance.GetManufacturerDBManager(sDb.Database);
            // All series of the brand are scanned, and the first one whose FolderName matches is
            // wrapped and returned.
            foreach (SaniSeries ss in manDB.GetSeries())
            {
                if (ss.FolderName == "PritezaDefault")
                {
                    return new SaniSanitarySeries(ss);
                }
            }
            // The display name comes from the localized resource string, while the folder name
            // stays fixed, so later lookups still find the series in any language.
            SaniSeries newSeries = new SaniSeries(0, DrametroResourceStrings.DEFAULT_SERIES, sDb.Database);
            newSeries.FolderName = "PritezaDefault";
            manDB.InsertSeries(newSeries);

            return new SaniSanitarySeries(newSeries);
        }

        /// <summary>
        /// Finds the series with folder name "SketchUp" or creates it under the display name
        /// "SketchUp Warehouse". isCreateNewGroup is true only when a new row was inserted, and it
        /// is set to false first so every early return leaves it assigned.
        /// </summary>
        public static ISanitarySeries GetOrCreateSketchUpSeries(ISanitaryDatabase db, out bool isCreateNewGroup)
        {
            isCreateNewGroup = false;
            if (db.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                return null;
            }

            SaniDatabase sDb = db as SaniDatabase;
            if (sDb == null)
            {
                return null;
            }

            SaniManufacturerDBManager manDB = SaniDBManager.Instance.GetManufacturerDBManager(sDb.Database);
            foreach (SaniSeries ss in manDB.GetSeries())
            {
                if (ss.FolderName == "SketchUp")
                {
                    return new SaniSanitarySeries(ss);
                }
            }

            SaniSeries newSeries = new SaniSeries(0, "SketchUp Warehouse", sDb.Database);
            newSeries.FolderName = "SketchUp";
            manDB.InsertSeries(newSeries);
            isCreateNewGroup = true;
            return new SaniSanitarySeries(newSeries);
        }

        /// <summary>
        /// Same lookup pattern as above, keyed on the "DRAMETRO_Tool" folder.
        /// </summary>
        public static ISanitarySeries GetOrCreateToolSeries(ISanitaryDatabase db, out bool isCreateNewGroup)
        {
            // Reset first, so it stays false on the null returns and when an existing series is
            // found.
            isCreateNewGroup = false;
            if (db.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                return null;
            }

            SaniDatabase sDb = db as SaniDatabase;
            if (sDb == null)
            {
                return null;
            }

            SaniManufacturerDBManager manDB = SaniDBManager.Instance.GetManufacturerDBManager(sDb.Database);
            foreach (SaniSeries ss in manDB.GetSeries())
            {
                if (ss.FolderName == "DRAMETRO_Tool")
                {
                    return new SaniSanitarySeries(ss);
                }
            }

            // Only the folder name is matched, so the display name here never affects whether an
            // existing series is reused.
            SaniSeries newSeries = new SaniSeries(0, ".DRAMETRO Intgration Tool", sDb.Database);
            newSeries.FolderName = "DRAMETRO_Tool";
            manDB.InsertSeries(newSeries);
            isCreateNewGroup = true;
            return new SaniSanitarySeries(newSeries);
        }

        /// <summary>
        /// With no series given, the default series of db is used and returned through
        /// defaultSeries so the caller can show it. The target database must be writable and must
        /// not be an DRAMETRO tool database. On an exception, the objects copied so far are still
        /// returned.
        /// </summary>
        public static List<SaniObject> PasteSanitaryObjects2(ISanitaryDatabase db, ISanitarySeries series, IList<ISanitary> sanitaryObjects, out ISanitarySeries defaultSeries)
        {
            var saniObjects = new List<SaniObject>();
            defaultSeries = null;

            // defaultSeries is filled only here. When the caller passes a series it stays null.
            if (series == null)
            {
                defaultSeries = SanitaryObjectOperations.GetOrCreateDefaultSeries(db);
                series = defaultSeries;
            }

            if (series == null || sanitaryObjects == null)
            {
                return saniObjects;
            }

            // These checks use the target series' database, which is db itself when the default
            // series was chosen.
            if (series.Database.DatabaseType == SanitaryDatabaseTypes.Drametro || series.Database.IsReadOnly)
            {
                return saniObjects;
            }

            try
            {
                SaniSanitarySeries s = series as SaniSanitarySeries;

                // Caches are cleared once before the loop, so each paste starts the builder from
                // empty caches.
                SaniObjectBuilder.ClearCaches();

                foreach (ISanitary san in sanitaryObjects)
                {
                    if (san.DatabaseType == SanitaryDatabaseTypes.Drametro)
                    {
                        // DRAMETRO tool objects are rebuilt as new SaniLib objects with cloned
                        // variation groups. SaniLib objects are copied straight into the series,
                        // and IDM items are skipped.
                        SaniObjectBuilder.CloneVariationGroups = true;
                        // CloneVariationGroups is set on the builder before each DRAMETRO tool
                        // item is built. This method does not set it back afterwards.
                        SaniObject newSaniObject = SaniObjectBuilder.CreateSaniObjectFromSanitary(s.Series, san, true);
                        if (newSaniObject != null)
                        {
                            // Items the builder or copier cannot convert come back as null and are
                            // left out of the returned list.
                            saniObjects.Add(newSaniObject);
                        }
                    }
                    else if (san.DatabaseType == SanitaryDatabaseTypes.Sani)
                    {
                        SaniObject newSaniObject = SaniObjectCopier.CopyObjectIntoSeries(series, san, true);
                        if (newSaniObject != null)
                        {
                            saniObjects.Add(newSaniObject);
                        }
                    }
                }

                // The brand is stamped once, after all items, and only when no exception occurred.
                updateBrandUpdateInfo(db.BrandID);
            }
            catch (Exception exc)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("CustomObjectOperation::PasteSanitaryObjects()", exc);
                return saniObjects;
            }

            return saniObjects;
        }

        /// <summary>
        /// Looks up the brand's manager by id, sets its DBInfo.Updated to the current local time
        /// and writes the DBInfo back. Every delete and paste above that completes calls this as
        /// its last step.
        /// </summary>
        private static void updateBrandUpdateInfo(string brandID)
        {
            SaniManufacturerDBManager manDB = SaniDBManager.Instance.GetManufacturerDBManager(brandID);

            manDB.DBInfo.Updated = DateTime.Now;
            manDB.UpdateDBInfo(manDB.DBInfo);
        }
    }

    #endregion

    #region SanitaryGeometryBuilder

    public class SanitaryGeometryBuilder
    {
        /// <summary>
        /// Returns a standalone copy of the object's geometry and clears the source cache
        /// afterwards. DRAMETRO tool geometry is cloned before the cache is cleared; an unhandled
        /// database type returns null.
        /// </summary>
        public static Priteza.Geom3D.Objects3d.Object3D GetObject3DCopy(ISanitary san)
        {
            Priteza.Geom3D.Objects3d.Object3D sanobj = null;

            // Each branch casts with as according to DatabaseType, so the item's runtime class
            // must match its declared database type.
            if (san.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                DrametroObjectData drametroTool = san as DrametroObjectData;
                sanobj = drametroTool.DrametroObject.Build().Clone();
                drametroTool.DrametroObject.ClearCachedGeometry();

            }
            else if (san.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                SaniObjectData sanilib = san as SaniObjectData;
                // SaniLib and IDM geometry is returned as built, without a Clone call; only the
                // DRAMETRO tool branch clones.
                sanobj = sanilib.SaniObject.BuildGeometry(true);
                sanilib.SaniObject.ClearGeometryCache();
            }
            else if (san.DatabaseType == SanitaryDatabaseTypes.IDM)
            {
                IDMObjectData idmObject = san as IDMObjectData;
                sanobj = idmObject.IDMObject.BuildGeometry(true);
                idmObject.IDMObject.ClearGeometryCache();
            }
            return sanobj;
        }

        /// <summary>
        /// Builds a group whose first child is the base geometry. When isBoundingBox is false, each
        /// transformable part is also added, posed at a sample position so moving and rotating
        /// parts are visible apart from the body. The pose values are written into the cached part
        /// objects themselves, and the item's geometry cache is cleared before returning.
        /// </summary>
        public static Priteza.Geom3D.Objects3d.Object3D BuildObject3DGroup(ISanitary san, bool isBoundingBox)
        {
            Priteza.Geom3D.Objects3d.Object3D sanobj = null;
            List<Priteza.Geom3D.Objects3d.TransformableObject3DPart> TransformableParts = null;
            int shiftMulti = 1;


            if (san.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                DrametroObjectData drametroTool = san as DrametroObjectData;
                sanobj = drametroTool.DrametroObject.Build(!isBoundingBox).Clone();
                TransformableParts = drametroTool.DrametroObject.CachedTransformableParts;

            }
            else if (san.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                SaniObjectData sanilib = san as SaniObjectData;
                sanobj = sanilib.SaniObject.BuildGeometry(isBoundingBox);
                TransformableParts = sanilib.SaniObject.CachedTransformableParts;
            }
            else if (san.DatabaseType == SanitaryDatabaseTypes.IDM)
            {
                IDMObjectData idmObject = san as IDMObjectData;
                sanobj = idmObject.IDMObject.BuildGeometry(isBoundingBox);
                TransformableParts = idmObject.IDMObject.CachedTransformableParts;
            }

            var newGroup = new Priteza.Geom3D.Objects3d.Object3DGroup();
            newGroup.Children.Add(sanobj);
            if (TransformableParts != null && !isBoundingBox)
            {
                // Each translation part gets an equal percentage step t of its MaxShift, found by
                // integer division. With 3 translation parts t is 100 / 3 = 33. With none, t stays
                // 100 but no translation branch runs.
                var transltonsCount = TransformableParts.Count(q => q.TransformationType == Priteza.Datamodel.drametro.Geo.TransformationTypes.Translation);
                var t = 100;
                if (transltonsCount > 0)
                {
                    t = 100 / transltonsCount;
                }

                // With 3 translation parts, SaniLib parts get multipliers 1, 2 and 3, that is 33,
                // 66 and 99 percent of each MaxShift. IDM and DRAMETRO tool parts get 3, 2 and 1.
                if (san.DatabaseType == SanitaryDatabaseTypes.IDM || san.DatabaseType == SanitaryDatabaseTypes.Drametro)
                {
                    // For IDM and DRAMETRO tool objects the multiplier starts at the translation count
                    // and drops by one per part, so the first part moves furthest. SaniLib objects
                    // start at 1 and count up, so the last part moves furthest.
                    shiftMulti = transltonsCount;
                }

                foreach (var item in TransformableParts)
                {

                    if (item.TransformationType == Priteza.Datamodel.drametro.Geo.TransformationTypes.Translation)
                    {
                        // Shift is a percentage of MaxShift scaled by the multiplier, and the
                        // matrix moves the part that far along ShiftDirection.
                        var shift = item.MaxShift * t / 100;
                        item.Shift = (shift) * shiftMulti;
                        // The multiplier changes only on translation parts, so rotation parts
                        // between them do not affect the sequence.
                        if (san.DatabaseType == SanitaryDatabaseTypes.Sani)
                        {
                            shiftMulti++;
                        }
                        else
                        {
                            shiftMulti--;

                        }
                        var matrix = Priteza.Geom3D.Matrix4D.BuildTranslation((item.Shift * item.ShiftDirection.X), (item.Shift * item.ShiftDirection.Y), (item.Shift * item.ShiftDirection.Z));
                        item.CompileTransform(matrix);

                    }

                    else if (item.TransformationType == Priteza.Datamodel.drametro.Geo.TransformationTypes.Rotation)
                    {
                        // Rotation parts are shown halfway through their allowed range.
                        item.Angle = (item.MaxAngle) / 2;

                        Priteza.Geom3D.Matrix4D rotMatrix = Priteza.Geom3D.Matrix4D.BuildRotation(item.RotVector, item.Angle);

                        Priteza.Geom3D.Matrix4D transMatrix = Priteza.Geom3D.Matrix4D.BuildTranslation(-item.MaxX, -item.MaxY, -item.MaxZ);

                        // The rotation is placed between the translation by (-MaxX, -MaxY, -MaxZ)
                        // and its inverse, so the part turns about a point set by those values
                        // rather than about the origin.
                        Priteza.Geom3D.Matrix4D matrix = new Priteza.Geom3D.Matrix4D();
                        matrix *= transMatrix.Inverse;
                        matrix *= rotMatrix;
                        matrix *= transMatrix;
                        item.CompileTransform(matrix);
                    }
                    // Rotation parts and translation parts are both added; other transformation
                    // types are added unposed.
                    newGroup.Children.Add(item.Object3D);
                }
            }
            // The group keeps its references to the built geometry and part objects after the
            // item's cache is cleared.
            san.ClearCachedGeometry();
            return newGroup;
        }

        /// <summary>
        /// Turns each part into a MaterialObejct3D pairing its material with its geometry, in list
        /// order. When tag is true, each node's Tag holds its ObjectPart, otherwise Tag is left
        /// unset. An empty list gives an empty group.
        /// </summary>
        public static Priteza.Geom3D.Objects3d.Object3D BuildObjectPartGroup(List<ObjectPart> san, bool tag = false)
        {
            var group = new Priteza.Geom3D.Objects3d.Object3DGroup();
            foreach (var item in san)
            {

                Priteza.Geom3D.Objects3d.MaterialObejct3D newSanObj = new Priteza.Geom3D.Objects3d.MaterialObejct3D(item.SaniMaterial.Material, item.SaniGeometry.Geometry);
                if (tag)
                {
                    newSanObj.Tag = item;
                }
                group.Children.Add(newSanObj);

            }
            return group;
        }

        /// <summary>
        /// Builds the same material-and-geometry node as one element of BuildObjectPartGroup,
        /// without a tag.
        /// </summary>
        public static Priteza.Geom3D.Objects3d.Object3D BuildObjectPart(ObjectPart san)
        {
            var so = new Priteza.Geom3D.Objects3d.MaterialObejct3D(san.SaniMaterial.Material, san.SaniGeometry.Geometry);

            return so;
        }
    }

    #endregion

    partial class SanitarySelectionHandler
    {
        /// <summary>
        /// A null basket does nothing, and so does an empty list. Every item is wrapped in a
        /// RoomObject and reloaded from its database before being added. A single item goes through
        /// the single-object AddItem overload, and two or more are added together through the list
        /// overload.
        /// </summary>
        public static void AddToSelectionBasket(IList<ISanitary> compList, SelectionBasketItems basket)
        {
            if (basket == null)
            {
                return;
            }

            if (compList.Count == 1)
            {
                RoomObject ro = new RoomObject(compList[0], true);
                ro.ReloadSanitaryObjectFromDatabase();
                SelectionBasketManager.Instance.AddItem(basket, ro, false, true, "");
                return;
            }
            else if (compList.Count > 1)
            {
                List<RoomObject> roomObjects = new List<RoomObject>();
                foreach (ISanitary san in compList)
                {
                    RoomObject ro = new RoomObject(san, true);
                    ro.ReloadSanitaryObjectFromDatabase();
                    roomObjects.Add(ro);
                }
                SelectionBasketManager.Instance.AddItem(basket, roomObjects, false);
            }
        }

        /// <summary>
        /// Dispatches on the item's runtime type, and the first matching branch wins. Only the
        /// ISanitary branch returns a real result, and only in the client application. Databases,
        /// series and both favourite kinds open the brand properties dialog and return false. A
        /// series or favourite series opens the dialog of its database or brand.
        /// </summary>
        public static bool ShowPropertiesForItem(Form owner, Object item, ISanitaryDatabase database, out bool isCreateNewSeries)
        {
            isCreateNewSeries = false;
            if (item == null)
            {
                return false;
            }

            if (item is ISanitary)
            {
                if (!SanitaryCommonFunctionality.IsClientApplication)
                {
                    return false;
                }

                ISanitary obj = item as ISanitary;
                return ShowSanitaryProperties(owner, obj, database, out isCreateNewSeries, false);
            }
            else if (item is ISanitaryDatabase)
            {
                ISanitaryDatabase db = item as ISanitaryDatabase;
                ShowSanitaryDatabasePropertyForm(owner, db);
            }
            else if (item is ISanitarySeries)
            {
                ISanitarySeries s = item as ISanitarySeries;
                ShowSanitaryDatabasePropertyForm(owner, s.Database);
            }
            else if (item is FavoriteSanitaryBrand)
            {
                FavoriteSanitaryBrand db = item as FavoriteSanitaryBrand;
                ShowFavoriteBrand(owner, db);
            }
            else if (item is FavoriteSanitarySeries)
            {
                FavoriteSanitarySeries s = item as FavoriteSanitarySeries;
                ShowFavoriteBrand(owner, s.Brand);
            }
            return false;
        }

        /// <summary>
        /// Shows a catalogue's properties in the brand dialog.
        /// </summary>
        public static void ShowSanitaryDatabasePropertyForm(Form owner, ISanitaryDatabase database)
        {
            // The using block disposes the form once the modal dialog has closed.
            using (BrandPropertiesForm form = new BrandPropertiesForm())
            {
                form.LoadDatabase(database);
                form.ShowDialog(owner);
            }
        }

        public static void ShowFavoriteBrand(Form owner, FavoriteSanitaryBrand database)
        {
            // The favourite is resolved to its catalogue through the favourites service before the
            // brand dialog is shown.
            ISanitaryDatabase san = Priteza.Framework.Get.SaniSelector.Favorites.GetSanitaryDatabase(database);
            ShowSanitaryDatabasePropertyForm(owner, san);
        }

        /// <summary>
        /// Delegates to the shared properties viewer, passing isFromSelection and true. The return
        /// value and isCreateNewSeries come straight from the viewer.
        /// </summary>
        public static bool ShowSanitaryProperties(Form owner, ISanitary obj, ISanitaryDatabase database, out bool isCreateNewSeries, bool isFromSelection = false)
        {
            return Priteza.Framework.Forms.CommonForms.Instance.SanitaryPropertiesViewer.ShowProperties(obj, out isCreateNewSeries, isFromSelection, true);
        }

        /// <summary>
        /// Same viewer call as ShowSanitaryProperties, with the isCreateNewSeries result thrown
        /// away.
        /// </summary>
        public static bool ShowSanitaryPropertiesDialog(Form owner, ISanitary obj, bool isFromSelection = false)
        {
            bool isCreateNewSeries;
            return Priteza.Framework.Forms.CommonForms.Instance.SanitaryPropertiesViewer.ShowProperties(obj, out isCreateNewSeries, isFromSelection, true);
        }

        public static void ReloadDatabases()
        {
            // Reloading goes through DrametroDBManager alone.
            DrametroDBManager.Instance.ReloadDatabases();
        }

        /// <summary>
        /// Takes a copy of the item's geometry and tags it with the item's order number. The export
        /// operation is then run by name through the operation manager, with the tagged object as
        /// its argument.
        /// </summary>
        public static void ExportObjectToFile(ISanitary san)
        {
            Priteza.Geom3D.Objects3d.Object3D obj = SanitaryGeometryBuilder.GetObject3DCopy(san);
            obj.Tag = san.OrderNumber;
            Priteza.Framework.Get.OperationManager.Execute("void Irrlicht3DView::ExportObject3DToFile()", obj);
        }

        /// <summary>
        /// Sets Copy on the first accepted piece of data and None otherwise.
        /// </summary>
        public static void UpdateDragEffect(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // HTML drag data is accepted when it holds a VeltaZa file or a SketchUp Warehouse
            // item.
            if (e.Data.GetDataPresent(DataFormats.Html))
            {
                if (Priteza.Framework.UI.DragDropHandler.IsVeltaZaFile(e.Data))
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }

                if (Priteza.Framework.UI.DragDropHandler.IsSketchUpWarehouse(e.Data))
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }

            // For dropped files, the whole drop is accepted as soon as one file in the list passes
            // either the geometry-format check or the VeltaZa-file check.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (files != null)
                {
                    foreach (string file in files)
                    {
                        if (Priteza.Framework.UI.DragDropHandler.IsSupportedGeometryFileFormat(file))
                        {
                            e.Effect = DragDropEffects.Copy;
                            return;
                        }

                        if (Priteza.Framework.UI.DragDropHandler.IsVeltaZaFile(file))
                        {
                            e.Effect = DragDropEffects.Copy;
                            return;
                        }
                    }
                }
            }

            // Reached only when no HTML or file-drop check matched, so the drop is refused.
            e.Effect = DragDropEffects.None;
        }
    }
}
