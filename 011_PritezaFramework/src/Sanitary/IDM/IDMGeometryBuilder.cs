/*
 * Maps carcase basic shape IDs, read from an object's BasicProfile, to shape builders and forwards
 * geometry, connector, texture-offset and dimension requests to the matching builder. A single
 * lazily created builder holds the fixed ID-to-builder table. Almost every public method resolves
 * the builder through GetShape and returns a neutral value (null, 0, an empty list or
 * Vector2D.Zero) when the object has no profile or its ID is not registered. BuildObject instead
 * falls back to a placeholder box sized by the object's base type. Sink and worktop connectors,
 * worktop geometry and surface checks resolve the builder from the parent cabinet rather than the
 * object itself. SortIDMObjectsByLeftRightConnection groups room objects into chains of cabinets
 * linked through GetConnectedCabinet, optionally resetting texture offsets on the way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.DB.IDM;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using static Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData;
using static Priteza.Datamodel.Priteza.Datamodel.IDM.IDMPlinthObject;
using static Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject;
using static Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMCeilingFiller;
using static Priteza.Datamodel.Priteza.Datamodel.IDM.IDMSinkObject;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using static Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMRecessElementObject;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Framework.Sanitary.IDM
{
    /// <summary>
    /// Keeps no per-object state. Every query depends only on the object passed in and the fixed
    /// shape table, so results for an object change only when its profile, parent or connections
    /// change.
    /// </summary>
    public class IDMGeometryBuilder
    {
        /// <summary>
        /// Created on the first read of Instance and reused for every later call.
        /// </summary>
        private static IDMGeometryBuilder instance;
        /// <summary>
        /// Filled once in the constructor and never changed afterwards, so the IDs seen by
        /// IsSupportedCarcassShape and GetShape are fixed for the life of the process. Each entry
        /// is its own builder instance, even where two IDs use the same builder class.
        /// </summary>
        private readonly Dictionary<uint, IDMCarcaseBasicShape> supportedShapes = new Dictionary<uint, IDMCarcaseBasicShape>();

        /// <summary>
        /// Private, so the only way to get a builder is through Instance. Dictionary.Add throws on
        /// a duplicate key, so registering an ID twice here would make the first access to Instance
        /// fail.
        /// </summary>
        private IDMGeometryBuilder()
        {
            supportedShapes.Add(996, new IDMCarcaseBasicShapeN996());
            supportedShapes.Add(1, new IDMCarcaseBasicShapeN1());
            supportedShapes.Add(2, new IDMCarcaseShapeN2());
            supportedShapes.Add(3, new IDMCarcaseShapeN3());
            supportedShapes.Add(16, new IDMCarcaseShapeN16());
            supportedShapes.Add(18, new IDMCarcaseShapeN18());
            // Shape 20, the L-shaped corner cabinet (b, t, b1, t1; its two doors come from the front pattern), uses the L-shaped carcase builder.
            supportedShapes.Add(20, new IDMCarcaseShapeN27());
            supportedShapes.Add(24, new IDMCarcaseShapeN24());
            // ID 27 gets its own IDMCarcaseShapeN27 instance, separate from the one registered
            // under ID 20.
            supportedShapes.Add(27, new IDMCarcaseShapeN27());
            supportedShapes.Add(36, new IDMCarcaseShapeN36());


        }

        /// <summary>
        /// Returns one (ID, class name) tuple per registered shape, in the dictionary's enumeration
        /// order. Because 20 and 27 share a builder class, both report "IDMCarcaseShapeN27", so the
        /// names are not unique across IDs.
        /// </summary>
        public List<(uint, string)> GetSupportedCarcaseBasicShapes()
        {
            var ret = new List<(uint, string)>();

            foreach (var pair in supportedShapes)
            {
                var o = (pair.Key, pair.Value.GetType().Name?.ToString());
                ret.Add(o);
            }

            return ret;
        }

        public static IDMGeometryBuilder Instance
        {
            get
            {
                // The first call constructs the builder and fills the table. Later calls return
                // that same object.
                if (instance == null)
                {
                    instance = new IDMGeometryBuilder();
                }
                return instance;
            }
        }

        /// <summary>
        /// True only for the IDs registered in the constructor. It takes the raw ID, so a caller
        /// can test an ID before any object carries it.
        /// </summary>
        public bool IsSupportedCarcassShape(uint carcaseBasicShapeID)
        {
            return this.supportedShapes.ContainsKey(carcaseBasicShapeID);
        }

        /// <summary>
        /// Resolves the builder from the object's own profile, not its parent's. Returns null when
        /// BasicProfile is null or its CarcaseBasicShapeID is not registered, and each forwarding
        /// method below turns that null into its own fallback value.
        /// </summary>
        private IDMCarcaseBasicShape GetShape(IDMObject idmObject)
        {
            if (idmObject.BasicProfile != null)
            {
                if (this.supportedShapes.ContainsKey(idmObject.BasicProfile.CarcaseBasicShapeID))
                {
                    return this.supportedShapes[idmObject.BasicProfile.CarcaseBasicShapeID];
                }
            }

            return null;
        }

        public Object3D BuildObject(IDMObject idmObject, out List<TransformableObject3DPart> transformableParts)
        {
            // The out parameter is set to null on both branches, so callers always receive null
            // here.
            transformableParts = null;

            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                // On this branch the method does not call SetGeometry. Whatever the shape's Build
                // returns is handed straight back.
                return shape?.Build(idmObject);
            }
            else
            {
                // Objects without a registered shape get a placeholder, which is stored on the
                // object with SetGeometry before being returned.
                var ret = this.BuildEmtpyGeometry(idmObject);
                idmObject.SetGeometry(ret);
                return ret;
            }
        }

        /// <summary>
        /// Picks placeholder dimensions by BaseType in a first-match chain. Most cabinet and
        /// appliance branches apply only when BasicProfile is null or CarcaseShapeNumber is "0".
        /// Bathtub, tub, corner tube and electric hob branches apply whatever the profile. An
        /// object whose type has a guarded branch but whose profile has a nonzero shape number with
        /// an unregistered ID matches none of them and reaches the final defaultSize call.
        /// </summary>
        private Object3D BuildEmtpyGeometry(IDMObject idmObject)
        {
            // Used only by the final fallback. It is 100, or 50 when the object has a TypeKey
            // whose TypeKeyClass is cItop1. Matched branches ignore it.
            int defaultSize = 100;

            if (idmObject.TypeKey != null)
            {
                if (idmObject.TypeKeyClass == IDMTypeKeyClass.cItop1)
                {
                    defaultSize = 50;
                }
            }

            Object3D ret = null;

            if (idmObject.BaseType == IDMTypeKeys.otBathtub)
            {
                // Every matched branch fetches the default system preview for the object from
                // IDMDatabaseBuilder and passes it with the three sizes to BuildEmptyObject.
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(240, 240, 120, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.otOpenShower && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                // Reached only for open showers without a profile or with shape number "0"; other
                // open showers fall through to the defaultSize fallback.
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(250, 250, 150, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.otTub)
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(500, 300, 450, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.BaseCabinet && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(600, 600, 700, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.WallCabinet && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                // Wall cabinets and tall cabinets get the same 600, 400, 700 placeholder.
                ret = IDMCarcaseBasicShape.BuildEmptyObject(600, 400, 700, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.TallCabinet && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(600, 400, 700, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.ctWorktopLowerCabinet && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(600, 600, 1800, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.otDishwasher && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                // For dishwashers, IsWorktopConnection decides between two sizes: 50, 50, 16 when
                // it returns true, otherwise 1000, 600, 40.
                if (Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject.IsWorktopConnection(idmObject))
                {
                    ret = IDMCarcaseBasicShape.BuildEmptyObject(50, 50, 16, defaultPreview);
                }
                else
                {
                    ret = IDMCarcaseBasicShape.BuildEmptyObject(1000, 600, 40, defaultPreview);
                }
            }
            else if (idmObject.BaseType == IDMTypeKeys.otVentilator && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(1000, 20, 150, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.otElectricTower && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(700, 30, 500, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.otVentilatorHood && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(1000, 20, 100, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.ctPullOut && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                // Pull-outs and pantry cabinets share the 900, 400, 25 placeholder.
                ret = IDMCarcaseBasicShape.BuildEmptyObject(900, 400, 25, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.ctPantryCabinet && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(900, 400, 25, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.otCornerTube)
            {
                // Corner tubes, like bathtubs, tubs and electric hobs, are matched by type alone,
                // with no profile condition.
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(600, 500, 500, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.otElectricHob)
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(250, 250, 250, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.otOven && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                // Ovens, microwaves and oven-microwave combos share the 1000, 20, 100 placeholder
                // with ventilator hoods.
                ret = IDMCarcaseBasicShape.BuildEmptyObject(1000, 20, 100, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.otMicrowave && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(1000, 20, 100, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.otOwenMicrowaveCombo && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(1000, 20, 100, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.otAppliances && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(500, 20, 600, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.otHandWashBasin && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(100, 100, 500, defaultPreview);
            }
            else if (idmObject.BaseType == IDMTypeKeys.otIntegratedSink && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
            {
                var defaultPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, false);
                ret = IDMCarcaseBasicShape.BuildEmptyObject(700, 500, 200, defaultPreview);
            }
            else
            {
                // The only call without a preview. For example, an unmatched object with a cItop1
                // TypeKey gets size 50 and anything else gets 100.
                ret = IDMCarcaseBasicShape.BuildEmptyObject(defaultSize);
            }

            return ret;
        }

        /// <summary>
        /// Unlike BuildObject there is no placeholder: an object without a registered shape gets
        /// null.
        /// </summary>
        public Object3D BuildObjectPlinthBlind(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.BuildPlinthBlind(idmObject);
            }

            return null;
        }

        /// <summary>
        /// Uses the plinth object's own profile, not a parent's, and returns null when that does
        /// not resolve.
        /// </summary>
        public Datamodel.Architect.Connectors.AbstractConnector GetPlinthConnector(IDMPlinthObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.GetPlinthConnector(idmObject);
            }
            return null;
        }

        public Datamodel.Architect.Connectors.AbstractConnector GetCeilingFillerConnector(IDMCeilingFiller idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.GetCeilingFillerConnector(idmObject);
            }
            return null;
        }

        /// <summary>
        /// Resolves the builder from the sink's Parent cabinet. A sink with no parent gets a new
        /// DefaultConnector, but a parent without a profile or with an unregistered ID gives null,
        /// so callers see two different fallbacks. The second argument to the shape's
        /// GetSinkConnector is always null from here.
        /// </summary>
        public Datamodel.Architect.Connectors.AbstractConnector GetSinkConnector(Datamodel.Priteza.Datamodel.IDM.IDMSinkObject idmSinkObject)
        {
            var cabinetObject = idmSinkObject.Parent;
            if (cabinetObject == null)
            {
                return new DefaultConnector();
            }
            if (cabinetObject.BasicProfile != null)
            {
                if (this.supportedShapes.ContainsKey(cabinetObject.BasicProfile.CarcaseBasicShapeID))
                {
                    return this.supportedShapes[cabinetObject.BasicProfile.CarcaseBasicShapeID].GetSinkConnector(idmSinkObject, null);
                }
            }

            return null;
        }

        public Datamodel.Architect.Connectors.AbstractConnector GetRecessElementConnector(IDMRecessElementObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.GetRecessElementConnector(idmObject);
            }
            return null;
        }

        /// <summary>
        /// Follows the same parent-based lookup as GetSinkConnector: a DefaultConnector when there
        /// is no parent, null when the parent's shape does not resolve.
        /// </summary>
        public Datamodel.Architect.Connectors.AbstractConnector GetWorktopConnector(Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject idmWorktopObject)
        {
            var cabinetObject = idmWorktopObject.Parent;
            if (cabinetObject == null)
            {
                return new DefaultConnector();
            }
            if (cabinetObject.BasicProfile != null)
            {
                if (this.supportedShapes.ContainsKey(cabinetObject.BasicProfile.CarcaseBasicShapeID))
                {
                    return this.supportedShapes[cabinetObject.BasicProfile.CarcaseBasicShapeID].GetWorktopConnector(idmWorktopObject);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns an empty list rather than null when no shape resolves, so callers can iterate
        /// the result directly. The same holds for the worktop, recess element and ceiling filler
        /// type lists below.
        /// </summary>
        public List<PlinthSideTypes> GetSupportedPlinthTypes(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.GetSupportedPlinthTypes(idmObject);
            }
            return new List<PlinthSideTypes>();
        }

        public Object3D BuildObjectWorktop(IDMObject idmObject)
        {
            // Picks the parent's shape when a parent exists, but passes the original object to
            // BuildWorktop. For example, a worktop whose parent cabinet has shape ID 27 is built
            // by that cabinet's N27 builder, and a worktop with no parent uses its own profile.
            var parentObject = idmObject.Parent == null ? idmObject : idmObject.Parent;
            var shape = this.GetShape(parentObject);
            if (shape != null)
            {
                return shape.BuildWorktop(idmObject);
            }

            return null;
        }

        public List<WorktopTypes> GetSupportedWorktopTypes(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.GetSupportedWorktopTypes(idmObject);
            }
            return new List<WorktopTypes>();
        }

        /// <summary>
        /// Uses the object's own profile. Returns null when unresolved.
        /// </summary>
        public Object3D BuildRecessElement(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.BuildRecessElement(idmObject);
            }
            return null;
        }

        public List<RecessElementTypes> GetSupportedRecessElementTypes(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.GetSupportedRecessElementTypes(idmObject);
            }
            return new List<RecessElementTypes>();
        }

        /// <summary>
        /// Uses the ceiling filler's own profile. Returns null when unresolved.
        /// </summary>
        public Object3D BuildCeilingFiller(IDMCeilingFiller idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.BuildCeilingFiller(idmObject);
            }

            return null;
        }

        public List<CeilingFillerSideTypes> GetSupportedCeilingFillerTypes(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.GetSupportedCeilingFillerTypes(idmObject);
            }

            return new List<CeilingFillerSideTypes>();
        }

        public bool ConnctedToSurface(AbstractConnector connector, IDMObject idmObject, IDMCabinetSideTypes cabinetSideType)
        {
            // Like BuildObjectWorktop, takes the shape from the parent when there is one, and
            // still passes the original object to the shape. Returns false when no shape resolves.
            var shape = this.GetShape(idmObject?.Parent ?? idmObject);

            return shape != null && shape.ConnectedToSurface(connector, idmObject, cabinetSideType);
        }

        /// <summary>
        /// Returns the material data produced by the shape's SetWorktopOffset, resolved from the
        /// object's own profile, or null when unresolved.
        /// </summary>
        public IDMMaterialData SetWorktopTextureOffset(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.SetWorktopOffset(idmObject);
            }

            return null;
        }

        /// <summary>
        /// Width is passed to the shape unchanged. The result is null when no shape resolves.
        /// </summary>
        public IDMMaterialData SetCeilingFillerTextureOffset(IDMObject idmObject, double width)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.SetCeilingFillerOffset(idmObject, width);
            }

            return null;
        }

        /// <summary>
        /// Width is passed to the shape unchanged. The result is null when no shape resolves.
        /// </summary>
        public IDMMaterialData SetRecessElementTextureOffset(IDMObject idmObject, double width)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.SetRecessElementOffset(idmObject, width);
            }

            return null;
        }

        /// <summary>
        /// Transform and side flag go to the shape unchanged, and right defaults to true. Returns
        /// null when no shape resolves.
        /// </summary>
        public BoundingBox GetBoundingBoxOfLeftOrRightSide(IDMObject idmObject, Matrix4D transform, bool right = true)
        {
            var shape = this.GetShape(idmObject);
            if (shape != null)
            {
                return shape.GetBoundingBoxOfLeftOrRightSide(idmObject, transform, right);
            }
            return null;

        }

        /// <summary>
        /// Returns 0 when no shape resolves, as do the other thickness, width, height and virtual
        /// size getters below. A result of 0 can therefore mean either a real zero or an unresolved
        /// shape.
        /// </summary>
        public double GetCarcaseThicknessLeft(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape == null)
            {
                return 0;
            }
            return shape.GetCarcaseThicknessLeft(idmObject);
        }

        public double GetCarcaseThicknessRight(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape == null)
            {
                return 0;
            }
            return shape.GetCarcaseThicknessRight(idmObject);
        }

        public IDMBasicProfile GetWorktopBasicProfile(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            // The null-conditional call yields null when no shape resolves.
            return shape?.GetWorktopBasicProfile(idmObject);
        }

        public double GetCarcaseWidth(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape == null)
            {
                return 0;
            }
            return shape.GetCarcaseWidth(idmObject);

        }

        public double GetCarcaseThickness(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape == null)
            {
                return 0;
            }
            return shape.GetCarcaseThickness(idmObject);

        }

        public double GetCarcaseHeight(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape == null)
            {
                return 0;
            }
            return shape.GetCarcaseHeight(idmObject);

        }

        /// <summary>
        /// The range getters return null rather than a default range when no shape resolves.
        /// </summary>
        public IDMProfileShapeParameter GetCarcaseThicknessRange(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape == null)
            {
                return null;
            }
            return shape.GetCarcaseThicknessRange(idmObject);
        }

        public IDMProfileShapeParameter GetCarcaseHeightRange(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape == null)
            {
                return null;
            }
            return shape.GetCarcaseHeightRange(idmObject);
        }

        public IDMProfileShapeParameter GetCarcaseWidthRange(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape == null)
            {
                return null;
            }
            return shape.GetCarcaseWidthRange(idmObject);
        }

        public virtual Vector2D GetCabinetShift(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape == null)
            {
                // A zero vector, meaning no shift, is returned when no shape resolves.
                return Vector2D.Zero;
            }
            return shape.GetCabinetShift(idmObject);

        }

        public virtual double GetVirtualDepth(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape == null)
            {
                return 0;
            }
            return shape.GetVirtualDepth(idmObject);

        }

        public virtual double GetVirtualWidth(IDMObject idmObject)
        {
            var shape = this.GetShape(idmObject);
            if (shape == null)
            {
                return 0;
            }
            return shape.GetVirtualWidth(idmObject);

        }

        /// <summary>
        /// True for base cabinets and worktop lower cabinets, and for appliances whose
        /// EquipmentTypes contain either the washing machine unit or the integrated sink type.
        /// Every other type, including other appliances, gives false.
        /// </summary>
        public bool IsBottomCabinet(IDMObject idmObject)
        {
            var objectType = idmObject.BaseType;
            if (objectType == IDMTypeKeys.BaseCabinet ||
                objectType == IDMTypeKeys.ctWorktopLowerCabinet)
            {
                return true;
            }
            else if (objectType == IDMTypeKeys.otAppliances)
            {
                if (idmObject.EquipmentTypes.Contains(IDMEquipmentTypes.peWashingMachineUnit))
                {
                    return true;
                }
                else if (idmObject.EquipmentTypes.Contains(IDMEquipmentTypes.peIntegratedSink))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tall cabinets count as wall cabinets here. SortIDMObjectsByLeftRightConnection uses only
        /// the WallCabinet key for its lookups.
        /// </summary>
        public bool IsWallCabinet(IDMObject idmObject)
        {
            var objectType = idmObject.BaseType;
            if (objectType == IDMTypeKeys.WallCabinet ||
                objectType == IDMTypeKeys.TallCabinet)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns one list per chain of two or more connected cabinets, ordered from the true-side
        /// neighbor to the false-side neighbor of GetConnectedCabinet. These are followed by a
        /// final list holding every room object without IDM data, plus every IDM object that joined
        /// no chain. The reset flags are applied to every IDM object, including those already
        /// placed in an earlier chain.
        /// </summary>
        public List<List<RoomObject>> SortIDMObjectsByLeftRightConnection(List<RoomObject> roomObjects, bool sortWallCabinets, bool resetWorktopOffset, bool resetCelingFillerOffset)
        {
            var returnValue = new List<List<RoomObject>>();

            var sortedObjects = new List<RoomObject>();
            var nonIDMObjects = new List<RoomObject>();

            var validItems = new List<(RoomObject, IDMObject)>();

            // Selects which neighbor type GetConnectedCabinet looks for: WallCabinet when
            // sortWallCabinets is true, otherwise BaseCabinet.
            var cabinetTypeKey = sortWallCabinets ? IDMTypeKeys.WallCabinet : IDMTypeKeys.BaseCabinet;

            // Objects whose SanitaryObject is not IDMObjectData go straight to the leftover list.
            // The others are paired with their IDMObject in input order, and that order decides
            // which object seeds each chain.
            foreach (var roomObject in roomObjects)
            {
                if (!(roomObject.SanitaryObject is IDMObjectData))
                {
                    nonIDMObjects.Add(roomObject);
                }
                else
                {
                    validItems.Add((roomObject, (roomObject.SanitaryObject as IDMObjectData).IDMObject));
                }
            }

            foreach (var pair in validItems)
            {
                // The worktop flag also clears both recess element texture positions.
                if (resetWorktopOffset)
                {
                    pair.Item2.WorktopTexturePositionLeft = 0;
                    pair.Item2.WorktopTexturePositionRight = 0;

                    pair.Item2.RecessElementTexturePositionLeft = 0;
                    pair.Item2.RecessElementTexturePositionRight = 0;
                }

                if (resetCelingFillerOffset)
                {
                    pair.Item2.CeilingFillerTexturePositionLeft = 0;
                    pair.Item2.CeilingFillerTexturePositionRight = 0;
                }

                // Each object not yet placed seeds a new chain. Objects already pulled into an
                // earlier chain are skipped, so each IDM object ends up in exactly one chain or in
                // the leftover list.
                if (!sortedObjects.Contains(pair.Item1))
                {
                    var collection = new List<RoomObject> { pair.Item1 };
                    sortedObjects.Add(pair.Item1);

                    // These two lookups only decide whether each walk runs. The walks find every
                    // step again through GetPreviousPairIndex and GetNextPairIndex.
                    var connectionLeft = pair.Item2.GetConnectedCabinet(cabinetTypeKey, true);
                    var connectionRight = pair.Item2.GetConnectedCabinet(cabinetTypeKey, false);

                    // sortowanie w lewo
                    if (connectionLeft != null)
                    {
                        IDMObject parent = pair.Item2;

                        // Repeatedly prepends the current object's true-side neighbor. The walk
                        // stops when there is no neighbor, the neighbor is not among the input
                        // objects, it is already placed, or the walk returns to the seed, which
                        // ends cycles. For example, with A, B, C linked in that order and B first
                        // in the input, B seeds [B] and this walk gives [A, B].
                        do
                        {
                            var index = this.GetPreviousPairIndex(parent, validItems, cabinetTypeKey);
                            if (index >= 0 && !sortedObjects.Contains(validItems[index].Item1))
                            {
                                var newPair = validItems[index];

                                if (!sortedObjects.Contains(newPair.Item1))
                                {
                                    collection.Insert(0, newPair.Item1);
                                    sortedObjects.Add(newPair.Item1);
                                }

                                parent = newPair.Item2;
                            }
                            else
                            {
                                parent = null;
                            }

                        } while (parent != null && parent != pair.Item2);
                    }

                    // sortowanie w prawo
                    if (connectionRight != null)
                    {
                        IDMObject parent = pair.Item2;

                        // Mirrors the walk above through false-side neighbors, appending instead.
                        // In the A, B, C example, [A, B] becomes [A, B, C], and A and C are
                        // skipped when the outer loop reaches them.
                        do
                        {
                            var index = this.GetNextPairIndex(parent, validItems, cabinetTypeKey);
                            if (index >= 0 && !sortedObjects.Contains(validItems[index].Item1))
                            {
                                var newPair = validItems[index];

                                if (!sortedObjects.Contains(newPair.Item1))
                                {
                                    collection.Add(newPair.Item1);
                                    sortedObjects.Add(newPair.Item1);
                                }

                                parent = newPair.Item2;

                            }
                            else
                            {
                                parent = null;
                            }

                        } while (parent != null && parent != pair.Item2);
                    }

                    // A seed with no reachable unplaced neighbor, such as a standalone cabinet,
                    // forms a one-element collection and goes to the leftover list instead of
                    // becoming a chain.
                    if (collection.Count > 1)
                    {
                        returnValue.Add(collection);
                    }
                    else
                    {
                        nonIDMObjects.AddRange(collection);
                    }


                }
            }

            // The leftover list is always appended last, even when empty. The result therefore has
            // at least one list, and every list before the last is a chain.
            returnValue.Add(nonIDMObjects);

            return returnValue;
        }

        /// <summary>
        /// Finds the index in pairs of the object that GetConnectedCabinet returns for true,
        /// matched with ==, or -1 when there is no such neighbor or it is not in the list. The scan
        /// is linear, so a full sort costs time quadratic in the number of objects.
        /// </summary>
        private int GetPreviousPairIndex(IDMObject parent, List<(RoomObject, IDMObject)> pairs, IDMTypeKeys cabinetTypeKey)
        {
            var connection = parent.GetConnectedCabinet(cabinetTypeKey, true);

            if (connection == null)
            {
                return -1;
            }

            for (int i = 0; i < pairs.Count; i++)
            {
                if (pairs[i].Item2 == connection)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Same lookup as GetPreviousPairIndex, but for the neighbor GetConnectedCabinet returns
        /// for false.
        /// </summary>
        private int GetNextPairIndex(IDMObject parent, List<(RoomObject, IDMObject)> pairs, IDMTypeKeys cabinetTypeKey)
        {
            var connection = parent.GetConnectedCabinet(cabinetTypeKey, false);

            if (connection == null)
            {
                return -1;
            }

            for (int i = 0; i < pairs.Count; i++)
            {
                if (pairs[i].Item2 == connection)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
