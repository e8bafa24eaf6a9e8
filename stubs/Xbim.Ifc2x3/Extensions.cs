// Stand-in for xbim Essentials (Xbim.Ifc2x3): members of the Ifc2x3 entities that are not STEP
// attributes: coordinate access, inverse relations looked up in the model, unit symbols and
// placement matrices, as 027_BimLibrary uses them.
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc2x3.Interfaces;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.RepresentationResource;

namespace Xbim.Ifc2x3.Interfaces
{
    public partial interface IIfcCartesianPoint
    {
        double X { get; }
        double Y { get; }
        double Z { get; }
        void SetXYZ(double x, double y, double z);
        void SetXY(double x, double y);
    }

    public partial interface IIfcDirection
    {
        double X { get; }
        double Y { get; }
        double Z { get; }
        void SetXYZ(double x, double y, double z);
    }

    public partial interface IIfcSIUnit
    {
        /// <summary>Unit symbol such as "mm" or "m²".</summary>
        string Symbol { get; }
    }

    public partial interface IIfcObjectDefinition
    {
        IEnumerable<IIfcRelAssociates> HasAssociations { get; }
        IEnumerable<IIfcRelAggregates> Decomposes { get; }

        /// <summary>The material associated with the object, if any.</summary>
        IIfcMaterialSelect Material { get; }
    }

    public partial interface IIfcObject
    {
        IEnumerable<IIfcRelDefinesByProperties> IsDefinedBy { get; }
    }

    public partial interface IIfcElement
    {
        IEnumerable<IIfcRelFillsElement> FillsVoids { get; }
    }

    public partial interface IIfcRepresentationContext
    {
        IEnumerable<IIfcRepresentation> RepresentationsInContext { get; }
    }

    public partial interface IIfcGeometricRepresentationContext
    {
        IEnumerable<IIfcGeometricRepresentationSubContext> HasSubContexts { get; }
    }
}

namespace Xbim.Ifc2x3.GeometryResource
{
    public partial class IfcCartesianPoint
    {
        public double X => Coordinate(0);
        public double Y => Coordinate(1);
        public double Z => Coordinate(2);

        private double Coordinate(int index) => Coordinates.Count > index ? (double)Coordinates[index] : double.NaN;

        public void SetXYZ(double x, double y, double z)
        {
            Coordinates.Clear();
            Coordinates.AddRange(new IfcLengthMeasure[] { x, y, z });
        }

        public void SetXY(double x, double y)
        {
            Coordinates.Clear();
            Coordinates.AddRange(new IfcLengthMeasure[] { x, y });
        }
    }

    public partial class IfcDirection
    {
        public double X => Ratio(0);
        public double Y => Ratio(1);
        public double Z => Ratio(2);

        private double Ratio(int index) => DirectionRatios.Count > index ? (double)DirectionRatios[index] : double.NaN;

        public void SetXYZ(double x, double y, double z)
        {
            DirectionRatios.Clear();
            DirectionRatios.AddRange(new IfcReal[] { x, y, z });
        }
    }

    /// <summary>Placement matrices and points as xbim geometry values.</summary>
    public static class PlacementExtensions
    {
        public static XbimPoint3D XbimPoint3D(this IIfcCartesianPoint point)
        {
            return new XbimPoint3D(point.X, point.Y, double.IsNaN(point.Z) ? 0 : point.Z);
        }

        private static XbimVector3D Vector(IIfcDirection direction, XbimVector3D fallback)
        {
            if (direction == null)
                return fallback;
            return new XbimVector3D(direction.X, direction.Y, double.IsNaN(direction.Z) ? 0 : direction.Z).Normalized();
        }

        /// <summary>Local to parent coordinates: rows are the placement's X, Y and Z axes, then its location.</summary>
        public static XbimMatrix3D ToMatrix3D(this IIfcAxis2Placement3D placement)
        {
            XbimVector3D z = Vector(placement.Axis, new XbimVector3D(0, 0, 1));
            XbimVector3D x = Vector(placement.RefDirection, Math.Abs(z.X) < 0.9 ? new XbimVector3D(1, 0, 0) : new XbimVector3D(0, 1, 0));
            x = (x - z * x.DotProduct(z)).Normalized();
            XbimVector3D y = z.CrossProduct(x);
            XbimPoint3D o = placement.Location?.XbimPoint3D() ?? new XbimPoint3D();
            return new XbimMatrix3D(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, o.X, o.Y, o.Z, 1);
        }

        public static XbimMatrix3D ToMatrix3D(this IIfcAxis2Placement2D placement)
        {
            XbimVector3D x = Vector(placement.RefDirection, new XbimVector3D(1, 0, 0));
            XbimPoint3D o = placement.Location?.XbimPoint3D() ?? new XbimPoint3D();
            return new XbimMatrix3D(x.X, x.Y, 0, 0, -x.Y, x.X, 0, 0, 0, 0, 1, 0, o.X, o.Y, o.Z, 1);
        }

        public static XbimMatrix3D ToMatrix3D(this IIfcAxis2Placement placement)
        {
            switch (placement)
            {
                case IIfcAxis2Placement3D p3: return p3.ToMatrix3D();
                case IIfcAxis2Placement2D p2: return p2.ToMatrix3D();
                default: return XbimMatrix3D.Identity;
            }
        }

        /// <summary>Object to world coordinates through the chain of relative placements.</summary>
        public static XbimMatrix3D ToMatrix3D(this IIfcObjectPlacement placement)
        {
            if (!(placement is IIfcLocalPlacement local))
                return XbimMatrix3D.Identity;
            XbimMatrix3D matrix = local.RelativePlacement?.ToMatrix3D() ?? XbimMatrix3D.Identity;
            return local.PlacementRelTo == null ? matrix : matrix * local.PlacementRelTo.ToMatrix3D();
        }
    }
}

namespace Xbim.Ifc2x3.MeasureResource
{
    public partial class IfcSIUnit
    {
        public string Symbol
        {
            get
            {
                string prefix;
                switch (Prefix?.ToString())
                {
                    case "EXA": prefix = "E"; break;
                    case "PETA": prefix = "P"; break;
                    case "TERA": prefix = "T"; break;
                    case "GIGA": prefix = "G"; break;
                    case "MEGA": prefix = "M"; break;
                    case "KILO": prefix = "k"; break;
                    case "HECTO": prefix = "h"; break;
                    case "DECA": prefix = "da"; break;
                    case "DECI": prefix = "d"; break;
                    case "CENTI": prefix = "c"; break;
                    case "MILLI": prefix = "m"; break;
                    case "MICRO": prefix = "\u00B5"; break;
                    case "NANO": prefix = "n"; break;
                    case "PICO": prefix = "p"; break;
                    case "FEMTO": prefix = "f"; break;
                    case "ATTO": prefix = "a"; break;
                    default: prefix = string.Empty; break;
                }
                switch (Name.ToString())
                {
                    case "METRE": return prefix + "m";
                    case "SQUARE_METRE": return prefix + "m\u00B2";
                    case "CUBIC_METRE": return prefix + "m\u00B3";
                    case "GRAM": return prefix + "g";
                    case "SECOND": return prefix + "s";
                    case "RADIAN": return prefix + "rad";
                    case "STERADIAN": return prefix + "sr";
                    case "AMPERE": return prefix + "A";
                    case "KELVIN": return prefix + "K";
                    case "DEGREE_CELSIUS": return prefix + "\u00B0C";
                    case "MOLE": return prefix + "mol";
                    case "CANDELA": return prefix + "cd";
                    case "NEWTON": return prefix + "N";
                    case "PASCAL": return prefix + "Pa";
                    case "JOULE": return prefix + "J";
                    case "WATT": return prefix + "W";
                    case "VOLT": return prefix + "V";
                    case "HERTZ": return prefix + "Hz";
                    case "LUX": return prefix + "lx";
                    case "LUMEN": return prefix + "lm";
                    default: return prefix + Name.ToString().ToLowerInvariant();
                }
            }
        }
    }
}

namespace Xbim.Ifc2x3.Kernel
{
    public abstract partial class IfcObjectDefinition
    {
        public IEnumerable<IIfcRelAssociates> HasAssociations => Referencing<IIfcRelAssociates>(r => r.RelatedObjects.Contains(this));
        public IEnumerable<IIfcRelAggregates> Decomposes => Referencing<IIfcRelAggregates>(r => r.RelatedObjects.Contains(this));
        public IIfcMaterialSelect Material => HasAssociations.OfType<IIfcRelAssociatesMaterial>().Select(r => r.RelatingMaterial).FirstOrDefault();
    }

    public abstract partial class IfcObject
    {
        public IEnumerable<IIfcRelDefinesByProperties> IsDefinedBy => Referencing<IIfcRelDefinesByProperties>(r => r.RelatedObjects.Contains(this));
    }
}

namespace Xbim.Ifc2x3.ProductExtension
{
    public abstract partial class IfcElement
    {
        public IEnumerable<IIfcRelFillsElement> FillsVoids => Referencing<IIfcRelFillsElement>(r => r.RelatedBuildingElement == this);
    }
}

namespace Xbim.Ifc2x3.RepresentationResource
{
    public abstract partial class IfcRepresentationContext
    {
        public IEnumerable<IIfcRepresentation> RepresentationsInContext => Referencing<IIfcRepresentation>(r => r.ContextOfItems == this);
    }

    public partial class IfcGeometricRepresentationContext
    {
        public IEnumerable<IIfcGeometricRepresentationSubContext> HasSubContexts => Referencing<IIfcGeometricRepresentationSubContext>(r => r.ParentContext == this);
    }
}

namespace Xbim.Ifc2x3.UtilityResource
{
    public readonly partial struct IfcGloballyUniqueId
    {
        /// <summary>The GUID in the 22-character base-64 form of IFC.</summary>
        public static implicit operator IfcGloballyUniqueId(Guid guid) => new IfcGloballyUniqueId(Common.GlobalIds.Compress(guid));
    }
}

namespace Xbim.Ifc2x3.Interfaces
{
    public partial interface IIfcElement
    {
        IEnumerable<IIfcRelConnectsElements> ConnectedTo { get; }
        IEnumerable<IIfcRelConnectsElements> ConnectedFrom { get; }
    }

    public partial interface IIfcSpatialStructureElement
    {
        IEnumerable<IIfcRelContainedInSpatialStructure> ContainsElements { get; }
    }

    public partial interface IIfcUnitAssignment
    {
        IItemSet<IIfcUnit> Units { get; }
    }
}

namespace Xbim.Ifc2x3.ProductExtension
{
    public abstract partial class IfcElement
    {
        public IEnumerable<IIfcRelConnectsElements> ConnectedTo => Referencing<IIfcRelConnectsElements>(r => r.RelatingElement == this);
        public IEnumerable<IIfcRelConnectsElements> ConnectedFrom => Referencing<IIfcRelConnectsElements>(r => r.RelatedElement == this);
    }

    public abstract partial class IfcSpatialStructureElement
    {
        public IEnumerable<IIfcRelContainedInSpatialStructure> ContainsElements => Referencing<IIfcRelContainedInSpatialStructure>(r => r.RelatingStructure == this);
    }
}

namespace Xbim.Ifc2x3.MeasureResource
{
    using Xbim.Common.Collections;

    /// <summary>The IFC2x3 select of units (named, derived and monetary units).</summary>
    public interface IfcUnit : IIfcUnit
    {
    }

    public abstract partial class IfcNamedUnit : IfcUnit
    {
    }

    public partial class IfcUnitAssignment
    {
        public IItemSet<IfcUnit> Units => GetList<IfcUnit>(0);

        IItemSet<IIfcUnit> IIfcUnitAssignment.Units => new ProxyItemSet<IfcUnit, IIfcUnit>(this, Units);

        private IIfcNamedUnit LengthUnit => Units.OfType<IIfcNamedUnit>().FirstOrDefault(u => u.UnitType == IfcUnitEnum.LENGTHUNIT);

        /// <summary>Name of the length unit: an SI name with its prefix (such as MILLIMETRE) or a converted unit's name (such as FOOT).</summary>
        public string LengthUnitName
        {
            get
            {
                switch (LengthUnit)
                {
                    case IIfcSIUnit si: return (si.Prefix?.ToString() ?? string.Empty) + si.Name;
                    case IIfcConversionBasedUnit converted: return converted.Name.ToString();
                    case IIfcContextDependentUnit dependent: return dependent.Name.ToString();
                    default: return string.Empty;
                }
            }
        }

        /// <summary>Size of the length unit in metres.</summary>
        public double LengthUnitPower => UnitSize(LengthUnit);

        private static double UnitSize(IIfcUnit unit)
        {
            switch (unit)
            {
                case IIfcSIUnit si:
                    // Only prefixes from KILO down to NANO change the size here. EXA, PETA, TERA,
                    // GIGA, MEGA, PICO, FEMTO and ATTO fall to the default and give 1, so a unit
                    // of MEGA and METRE reads as 1 metre, unlike xbim Essentials, where every SI
                    // prefix scales the length unit power (MEGA to 1e6).
                    switch (si.Prefix)
                    {
                        case IfcSIPrefix.KILO: return 1e3;
                        case IfcSIPrefix.HECTO: return 1e2;
                        case IfcSIPrefix.DECA: return 1e1;
                        case IfcSIPrefix.DECI: return 1e-1;
                        case IfcSIPrefix.CENTI: return 1e-2;
                        case IfcSIPrefix.MILLI: return 1e-3;
                        case IfcSIPrefix.MICRO: return 1e-6;
                        case IfcSIPrefix.NANO: return 1e-9;
                        default: return 1;
                    }
                case IIfcConversionBasedUnit converted when converted.ConversionFactor != null:
                    double factor = Convert.ToDouble(converted.ConversionFactor.ValueComponent?.Value ?? 1.0);
                    return factor * UnitSize(converted.ConversionFactor.UnitComponent);
                default:
                    return 1;
            }
        }
    }
}

namespace Xbim.Ifc2x3.SharedComponentElements
{
    /// <summary>Namespace of the IFC2x3 component elements; the callers use none of its entity types.</summary>
    internal static class SchemaNamespace
    {
    }
}

namespace Xbim.Ifc2x3.DateTimeResource
{
    /// <summary>Namespace of the IFC2x3 date and time entities; the callers use none of them.</summary>
    internal static class SchemaNamespace
    {
    }
}
