// Stand-in for xbim Essentials (Xbim.Ifc2x3): the IFC2x3 entity types, interfaces, enumerations
// and defined types that 027_BimLibrary uses, with their attributes in STEP order (generated
// from a list of those entities; attributes the callers do not use keep their slot unnamed).

using System;
using Xbim.Common;
using Xbim.Ifc2x3.ActorResource;
using Xbim.Ifc2x3.ExternalReferenceResource;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.MaterialResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.ProfileResource;
using Xbim.Ifc2x3.PropertyResource;
using Xbim.Ifc2x3.QuantityResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.SharedBldgElements;
using Xbim.Ifc2x3.SharedBldgServiceElements;
using Xbim.Ifc2x3.TimeSeriesResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Ifc2x3.UtilityResource;

namespace Xbim.Ifc2x3.Interfaces
{
    public partial interface IIfcMaterialSelect
    {
    }

    public partial interface IIfcObjectReferenceSelect
    {
    }

    public partial interface IIfcAxis2Placement
    {
    }

    public partial interface IIfcTrimmingSelect
    {
    }

    public partial interface IIfcLayeredItem
    {
    }

    public partial interface IIfcBooleanOperand
    {
    }

    public partial interface IIfcUnit
    {
    }

    public partial interface IIfcSurfaceStyleElementSelect
    {
    }

    public partial interface IIfcValue : IExpressValueType
    {
    }

    public partial interface IIfcRoot : IPersistEntity
    {
        IfcGloballyUniqueId GlobalId { get; set; }
        IIfcOwnerHistory OwnerHistory { get; set; }
        IfcLabel? Name { get; set; }
        IfcText? Description { get; set; }
    }

    public partial interface IIfcObjectDefinition : IIfcRoot
    {
    }

    public partial interface IIfcObject : IIfcObjectDefinition
    {
        /// <summary>
        /// IFC2x3 defines inverse attributes such as IsDefinedBy on IfcObject and IsDecomposedBy on
        /// IfcObjectDefinition, which xbim exposes on its entity interfaces; no interface in this
        /// stub declares any inverse attribute.
        /// </summary>
        IfcLabel? ObjectType { get; set; }
    }

    public partial interface IIfcProject : IIfcObject
    {
        IfcLabel? LongName { get; set; }
        IfcLabel? Phase { get; set; }
        IItemSet<IIfcRepresentationContext> RepresentationContexts { get; }
        IIfcUnitAssignment UnitsInContext { get; set; }
    }

    public partial interface IIfcProduct : IIfcObject
    {
        IIfcObjectPlacement ObjectPlacement { get; set; }
        IIfcProductRepresentation Representation { get; set; }
    }

    public partial interface IIfcRelationship : IIfcRoot
    {
    }

    public partial interface IIfcRelDecomposes : IIfcRelationship
    {
        IIfcObjectDefinition RelatingObject { get; set; }
        IItemSet<IIfcObjectDefinition> RelatedObjects { get; }
    }

    public partial interface IIfcRelAggregates : IIfcRelDecomposes
    {
    }

    public partial interface IIfcRelDefines : IIfcRelationship
    {
        IItemSet<IIfcObject> RelatedObjects { get; }
    }

    public partial interface IIfcRelDefinesByProperties : IIfcRelDefines
    {
        IIfcPropertySetDefinition RelatingPropertyDefinition { get; set; }
    }

    public partial interface IIfcRelAssociates : IIfcRelationship
    {
        IItemSet<IIfcRoot> RelatedObjects { get; }
    }

    public partial interface IIfcRelConnects : IIfcRelationship
    {
    }

    public partial interface IIfcPropertyDefinition : IIfcRoot
    {
    }

    public partial interface IIfcPropertySetDefinition : IIfcPropertyDefinition
    {
    }

    public partial interface IIfcPropertySet : IIfcPropertySetDefinition
    {
        IItemSet<IIfcProperty> HasProperties { get; }
    }

    public partial interface IIfcElementQuantity : IIfcPropertySetDefinition
    {
        IfcLabel? MethodOfMeasurement { get; set; }
        IItemSet<IIfcPhysicalQuantity> Quantities { get; }
    }

    public partial interface IIfcRelAssociatesMaterial : IIfcRelAssociates
    {
        IIfcMaterialSelect RelatingMaterial { get; set; }
    }

    public partial interface IIfcElement : IIfcProduct
    {
        IfcIdentifier? Tag { get; set; }
    }

    public partial interface IIfcBuildingElement : IIfcElement
    {
    }

    public partial interface IIfcFurnishingElement : IIfcElement
    {
    }

    public partial interface IIfcVirtualElement : IIfcElement
    {
    }

    public partial interface IIfcDistributionElement : IIfcElement
    {
    }

    public partial interface IIfcDistributionFlowElement : IIfcDistributionElement
    {
    }

    public partial interface IIfcFeatureElement : IIfcElement
    {
    }

    public partial interface IIfcFeatureElementSubtraction : IIfcFeatureElement
    {
    }

    public partial interface IIfcOpeningElement : IIfcFeatureElementSubtraction
    {
    }

    public partial interface IIfcSpatialStructureElement : IIfcProduct
    {
        IfcLabel? LongName { get; set; }
        IfcElementCompositionEnum? CompositionType { get; set; }
    }

    public partial interface IIfcSite : IIfcSpatialStructureElement
    {
    }

    public partial interface IIfcBuilding : IIfcSpatialStructureElement
    {
    }

    public partial interface IIfcBuildingStorey : IIfcSpatialStructureElement
    {
        IfcLengthMeasure? Elevation { get; set; }
    }

    public partial interface IIfcSpace : IIfcSpatialStructureElement
    {
        /// <summary>
        /// The IFC2x3 schema also gives IfcSpace the mandatory InteriorOrExteriorSpace attribute
        /// ahead of ElevationWithFlooring, which this stub interface does not declare.
        /// </summary>
        IfcLengthMeasure? ElevationWithFlooring { get; set; }
    }

    public partial interface IIfcRelVoidsElement : IIfcRelConnects
    {
        IIfcElement RelatingBuildingElement { get; set; }
        IIfcFeatureElementSubtraction RelatedOpeningElement { get; set; }
    }

    public partial interface IIfcRelFillsElement : IIfcRelConnects
    {
        IIfcOpeningElement RelatingOpeningElement { get; set; }
        IIfcElement RelatedBuildingElement { get; set; }
    }

    public partial interface IIfcRelConnectsElements : IIfcRelConnects
    {
        /// <summary>
        /// IFC2x3 IfcRelConnectsElements also has an optional ConnectionGeometry attribute before
        /// RelatingElement, which this stub leaves out.
        /// </summary>
        IIfcElement RelatingElement { get; set; }
        IIfcElement RelatedElement { get; set; }
    }

    public partial interface IIfcRelConnectsPathElements : IIfcRelConnectsElements
    {
    }

    public partial interface IIfcRelContainedInSpatialStructure : IIfcRelConnects
    {
        IItemSet<IIfcProduct> RelatedElements { get; }
        IIfcSpatialStructureElement RelatingStructure { get; set; }
    }

    public partial interface IIfcWall : IIfcBuildingElement
    {
    }

    public partial interface IIfcWallStandardCase : IIfcWall
    {
    }

    public partial interface IIfcDoor : IIfcBuildingElement
    {
        IfcPositiveLengthMeasure? OverallHeight { get; set; }
        IfcPositiveLengthMeasure? OverallWidth { get; set; }
    }

    public partial interface IIfcWindow : IIfcBuildingElement
    {
        IfcPositiveLengthMeasure? OverallHeight { get; set; }
        IfcPositiveLengthMeasure? OverallWidth { get; set; }
    }

    public partial interface IIfcSlab : IIfcBuildingElement
    {
    }

    public partial interface IIfcCovering : IIfcBuildingElement
    {
    }

    public partial interface IIfcBuildingElementProxy : IIfcBuildingElement
    {
        IfcElementCompositionEnum? CompositionType { get; set; }
    }

    public partial interface IIfcFlowController : IIfcDistributionFlowElement
    {
    }

    public partial interface IIfcFlowTerminal : IIfcDistributionFlowElement
    {
    }

    public partial interface IIfcOwnerHistory : IPersistEntity
    {
        /// <summary>
        /// IFC2x3 IfcOwnerHistory also has LastModifiedDate, LastModifyingUser and
        /// LastModifyingApplication, which are not declared here; only CreationDate of the dates is
        /// present.
        /// </summary>
        IIfcPersonAndOrganization OwningUser { get; set; }
        IIfcApplication OwningApplication { get; set; }
        IfcStateEnum? State { get; set; }
        IfcChangeActionEnum ChangeAction { get; set; }
        IfcTimeStamp CreationDate { get; set; }
    }

    public partial interface IIfcApplication : IPersistEntity
    {
        IIfcOrganization ApplicationDeveloper { get; set; }
        IfcLabel Version { get; set; }
        IfcLabel ApplicationFullName { get; set; }
        IfcIdentifier ApplicationIdentifier { get; set; }
    }

    public partial interface IIfcPerson : IPersistEntity
    {
        /// <summary>
        /// IFC2x3 IfcPerson also has Id, MiddleNames, PrefixTitles, SuffixTitles, Roles and
        /// Addresses, which this stub interface omits.
        /// </summary>
        IfcLabel? FamilyName { get; set; }
        IfcLabel? GivenName { get; set; }
    }

    public partial interface IIfcOrganization : IPersistEntity
    {
        /// <summary>
        /// IFC2x3 IfcOrganization also has Id, Description, Roles and Addresses; only Name is
        /// declared in this stub.
        /// </summary>
        IfcLabel Name { get; set; }
    }

    public partial interface IIfcPersonAndOrganization : IPersistEntity
    {
        /// <summary>
        /// IFC2x3 IfcPersonAndOrganization also has an optional Roles list, which this stub does
        /// not declare.
        /// </summary>
        IIfcPerson ThePerson { get; set; }
        IIfcOrganization TheOrganization { get; set; }
    }

    public partial interface IIfcAddress : IPersistEntity, IIfcObjectReferenceSelect
    {
    }

    public partial interface IIfcPostalAddress : IIfcAddress
    {
        /// <summary>
        /// IFC2x3 IfcPostalAddress also has PostalBox, Region and Country, and its IfcAddress
        /// supertype has Purpose, Description and UserDefinedPurpose, none of which appear in this
        /// stub.
        /// </summary>
        IfcLabel? InternalLocation { get; set; }
        IItemSet<IfcLabel> AddressLines { get; }
        IfcLabel? Town { get; set; }
        IfcLabel? PostalCode { get; set; }
    }

    public partial interface IIfcTelecomAddress : IIfcAddress
    {
        /// <summary>
        /// IFC2x3 IfcTelecomAddress also has FacsimileNumbers, PagerNumber and WWWHomePageURL,
        /// which this stub omits.
        /// </summary>
        IItemSet<IfcLabel> TelephoneNumbers { get; }
        IItemSet<IfcLabel> ElectronicMailAddresses { get; }
    }

    public partial interface IIfcRepresentationItem : IPersistEntity, IIfcLayeredItem
    {
    }

    public partial interface IIfcGeometricRepresentationItem : IIfcRepresentationItem
    {
    }

    public partial interface IIfcPoint : IIfcGeometricRepresentationItem
    {
    }

    public partial interface IIfcCartesianPoint : IIfcPoint, IIfcTrimmingSelect
    {
        IItemSet<IfcLengthMeasure> Coordinates { get; }
    }

    public partial interface IIfcDirection : IIfcGeometricRepresentationItem
    {
        IItemSet<IfcReal> DirectionRatios { get; }
    }

    public partial interface IIfcPlacement : IIfcGeometricRepresentationItem
    {
        IIfcCartesianPoint Location { get; set; }
    }

    public partial interface IIfcAxis2Placement2D : IIfcPlacement, IIfcAxis2Placement
    {
        IIfcDirection RefDirection { get; set; }
    }

    public partial interface IIfcAxis2Placement3D : IIfcPlacement, IIfcAxis2Placement
    {
        IIfcDirection Axis { get; set; }
        IIfcDirection RefDirection { get; set; }
    }

    public partial interface IIfcCurve : IIfcGeometricRepresentationItem
    {
    }

    public partial interface IIfcBoundedCurve : IIfcCurve
    {
    }

    public partial interface IIfcPolyline : IIfcBoundedCurve
    {
        IItemSet<IIfcCartesianPoint> Points { get; }
    }

    public partial interface IIfcTrimmedCurve : IIfcBoundedCurve
    {
        /// <summary>
        /// IFC2x3 IfcTrimmedCurve also has a MasterRepresentation attribute after SenseAgreement,
        /// which this stub leaves out.
        /// </summary>
        IIfcCurve BasisCurve { get; set; }
        IItemSet<IIfcTrimmingSelect> Trim1 { get; }
        IItemSet<IIfcTrimmingSelect> Trim2 { get; }
        IfcBoolean SenseAgreement { get; set; }
    }

    public partial interface IIfcConic : IIfcCurve
    {
        IIfcAxis2Placement Position { get; set; }
    }

    public partial interface IIfcCircle : IIfcConic
    {
        IfcPositiveLengthMeasure Radius { get; set; }
    }

    public partial interface IIfcCompositeCurve : IIfcBoundedCurve
    {
        /// <summary>
        /// IFC2x3 IfcCompositeCurve also has a SelfIntersect attribute, which is not declared here.
        /// </summary>
        IItemSet<IIfcCompositeCurveSegment> Segments { get; }
    }

    public partial interface IIfcCompositeCurveSegment : IIfcGeometricRepresentationItem
    {
        /// <summary>
        /// IFC2x3 IfcCompositeCurveSegment starts with a Transition attribute before SameSense,
        /// which this stub omits.
        /// </summary>
        IfcBoolean SameSense { get; set; }
        IIfcCurve ParentCurve { get; set; }
    }

    public partial interface IIfcObjectPlacement : IPersistEntity
    {
    }

    public partial interface IIfcLocalPlacement : IIfcObjectPlacement
    {
        IIfcObjectPlacement PlacementRelTo { get; set; }
        IIfcAxis2Placement RelativePlacement { get; set; }
    }

    public partial interface IIfcRepresentationContext : IPersistEntity
    {
        IfcLabel? ContextIdentifier { get; set; }
        IfcLabel? ContextType { get; set; }
    }

    public partial interface IIfcGeometricRepresentationContext : IIfcRepresentationContext
    {
        IfcDimensionCount CoordinateSpaceDimension { get; set; }
        IfcReal? Precision { get; set; }
        IIfcAxis2Placement WorldCoordinateSystem { get; set; }
        IIfcDirection TrueNorth { get; set; }
    }

    public partial interface IIfcGeometricRepresentationSubContext : IIfcGeometricRepresentationContext
    {
        /// <summary>
        /// IFC2x3 IfcGeometricRepresentationSubContext also has TargetScale and
        /// UserDefinedTargetView, which this stub does not declare.
        /// </summary>
        IIfcGeometricRepresentationContext ParentContext { get; set; }
        IfcGeometricProjectionEnum TargetView { get; set; }
    }

    public partial interface IIfcRepresentation : IPersistEntity, IIfcLayeredItem
    {
        IIfcRepresentationContext ContextOfItems { get; set; }
        IfcLabel? RepresentationIdentifier { get; set; }
        IfcLabel? RepresentationType { get; set; }
        IItemSet<IIfcRepresentationItem> Items { get; }
    }

    public partial interface IIfcShapeModel : IIfcRepresentation
    {
    }

    public partial interface IIfcShapeRepresentation : IIfcShapeModel
    {
    }

    public partial interface IIfcProductRepresentation : IPersistEntity
    {
        IfcLabel? Name { get; set; }
        IfcText? Description { get; set; }
        IItemSet<IIfcRepresentation> Representations { get; }
    }

    public partial interface IIfcProductDefinitionShape : IIfcProductRepresentation
    {
    }

    public partial interface IIfcProfileDef : IPersistEntity
    {
        IfcProfileTypeEnum ProfileType { get; set; }
        IfcLabel? ProfileName { get; set; }
    }

    public partial interface IIfcParameterizedProfileDef : IIfcProfileDef
    {
        IIfcAxis2Placement2D Position { get; set; }
    }

    public partial interface IIfcRectangleProfileDef : IIfcParameterizedProfileDef
    {
        IfcPositiveLengthMeasure XDim { get; set; }
        IfcPositiveLengthMeasure YDim { get; set; }
    }

    public partial interface IIfcArbitraryClosedProfileDef : IIfcProfileDef
    {
        IIfcCurve OuterCurve { get; set; }
    }

    public partial interface IIfcSolidModel : IIfcGeometricRepresentationItem, IIfcBooleanOperand
    {
    }

    public partial interface IIfcSweptAreaSolid : IIfcSolidModel
    {
        IIfcProfileDef SweptArea { get; set; }
        IIfcAxis2Placement3D Position { get; set; }
    }

    public partial interface IIfcExtrudedAreaSolid : IIfcSweptAreaSolid
    {
        IIfcDirection ExtrudedDirection { get; set; }
        IfcPositiveLengthMeasure Depth { get; set; }
    }

    public partial interface IIfcManifoldSolidBrep : IIfcSolidModel
    {
        IIfcClosedShell Outer { get; set; }
    }

    public partial interface IIfcFacetedBrep : IIfcManifoldSolidBrep
    {
    }

    public partial interface IIfcBooleanResult : IIfcGeometricRepresentationItem, IIfcBooleanOperand
    {
        IfcBooleanOperator Operator { get; set; }
        IIfcBooleanOperand FirstOperand { get; set; }
        IIfcBooleanOperand SecondOperand { get; set; }
    }

    public partial interface IIfcBooleanClippingResult : IIfcBooleanResult
    {
    }

    public partial interface IIfcHalfSpaceSolid : IIfcGeometricRepresentationItem, IIfcBooleanOperand
    {
    }

    public partial interface IIfcPolygonalBoundedHalfSpace : IIfcHalfSpaceSolid
    {
        IIfcAxis2Placement3D Position { get; set; }
        IIfcBoundedCurve PolygonalBoundary { get; set; }
    }

    public partial interface IIfcTopologicalRepresentationItem : IIfcRepresentationItem
    {
    }

    public partial interface IIfcLoop : IIfcTopologicalRepresentationItem
    {
    }

    public partial interface IIfcPolyLoop : IIfcLoop
    {
        IItemSet<IIfcCartesianPoint> Polygon { get; }
    }

    public partial interface IIfcFaceBound : IIfcTopologicalRepresentationItem
    {
        IIfcLoop Bound { get; set; }
        IfcBoolean Orientation { get; set; }
    }

    public partial interface IIfcFaceOuterBound : IIfcFaceBound
    {
    }

    public partial interface IIfcFace : IIfcTopologicalRepresentationItem
    {
        IItemSet<IIfcFaceBound> Bounds { get; }
    }

    public partial interface IIfcConnectedFaceSet : IIfcTopologicalRepresentationItem
    {
        IItemSet<IIfcFace> CfsFaces { get; }
    }

    public partial interface IIfcClosedShell : IIfcConnectedFaceSet
    {
    }

    public partial interface IIfcMaterial : IPersistEntity, IIfcMaterialSelect, IIfcObjectReferenceSelect
    {
        IfcLabel Name { get; set; }
    }

    public partial interface IIfcMaterialLayer : IPersistEntity, IIfcMaterialSelect, IIfcObjectReferenceSelect
    {
        /// <summary>
        /// IFC2x3 IfcMaterialLayer also has an optional IsVentilated attribute, which is missing
        /// from this stub.
        /// </summary>
        IIfcMaterial Material { get; set; }
        IfcPositiveLengthMeasure LayerThickness { get; set; }
    }

    public partial interface IIfcMaterialLayerSet : IPersistEntity, IIfcMaterialSelect
    {
        IItemSet<IIfcMaterialLayer> MaterialLayers { get; }
        IfcLabel? LayerSetName { get; set; }
    }

    public partial interface IIfcMaterialLayerSetUsage : IPersistEntity, IIfcMaterialSelect
    {
        IIfcMaterialLayerSet ForLayerSet { get; set; }
        IfcLayerSetDirectionEnum LayerSetDirection { get; set; }
        IfcDirectionSenseEnum DirectionSense { get; set; }
        IfcLengthMeasure OffsetFromReferenceLine { get; set; }
    }

    public partial interface IIfcMaterialList : IPersistEntity, IIfcMaterialSelect, IIfcObjectReferenceSelect
    {
        IItemSet<IIfcMaterial> Materials { get; }
    }

    public partial interface IIfcPresentationLayerAssignment : IPersistEntity
    {
        /// <summary>
        /// IFC2x3 IfcPresentationLayerAssignment also has Description and Identifier, which this
        /// stub leaves out.
        /// </summary>
        IfcLabel Name { get; set; }
        IItemSet<IIfcLayeredItem> AssignedItems { get; }
    }

    public partial interface IIfcNamedUnit : IPersistEntity, IIfcUnit
    {
        IIfcDimensionalExponents Dimensions { get; set; }
        IfcUnitEnum UnitType { get; set; }
    }

    public partial interface IIfcSIUnit : IIfcNamedUnit
    {
        IfcSIPrefix? Prefix { get; set; }
        IfcSIUnitName Name { get; set; }
    }

    public partial interface IIfcContextDependentUnit : IIfcNamedUnit, IIfcObjectReferenceSelect
    {
        IfcLabel Name { get; set; }
    }

    public partial interface IIfcConversionBasedUnit : IIfcNamedUnit, IIfcObjectReferenceSelect
    {
        IfcLabel Name { get; set; }
        IIfcMeasureWithUnit ConversionFactor { get; set; }
    }

    public partial interface IIfcUnitAssignment : IPersistEntity
    {
    }

    public partial interface IIfcDimensionalExponents : IPersistEntity
    {
        long LengthExponent { get; set; }
        long MassExponent { get; set; }
        long TimeExponent { get; set; }
        long ElectricCurrentExponent { get; set; }
        long ThermodynamicTemperatureExponent { get; set; }
        long AmountOfSubstanceExponent { get; set; }
        long LuminousIntensityExponent { get; set; }
    }

    public partial interface IIfcMeasureWithUnit : IPersistEntity
    {
        IIfcValue ValueComponent { get; set; }
        IIfcUnit UnitComponent { get; set; }
    }

    public partial interface IIfcProperty : IPersistEntity
    {
        IfcIdentifier Name { get; set; }
        IfcText? Description { get; set; }
    }

    public partial interface IIfcSimpleProperty : IIfcProperty
    {
    }

    public partial interface IIfcPropertySingleValue : IIfcSimpleProperty
    {
        IIfcValue NominalValue { get; set; }
        IIfcUnit Unit { get; set; }
    }

    public partial interface IIfcPropertyBoundedValue : IIfcSimpleProperty
    {
        IIfcValue UpperBoundValue { get; set; }
        IIfcValue LowerBoundValue { get; set; }
        IIfcUnit Unit { get; set; }
    }

    public partial interface IIfcPropertyTableValue : IIfcSimpleProperty
    {
        /// <summary>
        /// IFC2x3 IfcPropertyTableValue also has Expression and DefiningUnit, which this stub does
        /// not declare.
        /// </summary>
        IItemSet<IIfcValue> DefiningValues { get; }
        IItemSet<IIfcValue> DefinedValues { get; }
        IIfcUnit DefinedUnit { get; set; }
    }

    public partial interface IIfcPropertyListValue : IIfcSimpleProperty
    {
        /// <summary>
        /// IFC2x3 IfcPropertyListValue also has a Unit attribute, which this stub omits.
        /// </summary>
        IItemSet<IIfcValue> ListValues { get; }
    }

    public partial interface IIfcPropertyReferenceValue : IIfcSimpleProperty
    {
        /// <summary>
        /// IFC2x3 IfcPropertyReferenceValue also has a UsageName attribute before
        /// PropertyReference, which is not declared here.
        /// </summary>
        IIfcObjectReferenceSelect PropertyReference { get; set; }
    }

    public partial interface IIfcPhysicalQuantity : IPersistEntity
    {
        IfcLabel Name { get; set; }
        IfcText? Description { get; set; }
    }

    public partial interface IIfcPhysicalSimpleQuantity : IIfcPhysicalQuantity
    {
        IIfcNamedUnit Unit { get; set; }
    }

    public partial interface IIfcQuantityLength : IIfcPhysicalSimpleQuantity
    {
        IfcLengthMeasure LengthValue { get; set; }
    }

    public partial interface IIfcQuantityArea : IIfcPhysicalSimpleQuantity
    {
        IfcAreaMeasure AreaValue { get; set; }
    }

    public partial interface IIfcQuantityCount : IIfcPhysicalSimpleQuantity
    {
        IfcCountMeasure CountValue { get; set; }
    }

    public partial interface IIfcExternalReference : IPersistEntity, IIfcObjectReferenceSelect
    {
        /// <summary>
        /// IFC2x3 IfcExternalReference also has ItemReference between Location and Name, which this
        /// stub leaves out.
        /// </summary>
        IfcLabel? Location { get; set; }
        IfcLabel? Name { get; set; }
    }

    public partial interface IIfcDocumentReference : IIfcExternalReference
    {
    }

    public partial interface IIfcTimeSeries : IPersistEntity, IIfcObjectReferenceSelect
    {
        /// <summary>
        /// IFC2x3 IfcTimeSeries also has StartTime, EndTime, UserDefinedDataOrigin and Unit, which
        /// this stub omits.
        /// </summary>
        IfcLabel Name { get; set; }
        IfcText? Description { get; set; }
        IfcTimeSeriesDataTypeEnum TimeSeriesDataType { get; set; }
        IfcDataOriginEnum DataOrigin { get; set; }
    }

    public partial interface IIfcRegularTimeSeries : IIfcTimeSeries
    {
        /// <summary>
        /// IFC2x3 IfcRegularTimeSeries also has a Values list, which this stub does not declare.
        /// </summary>
        IfcTimeMeasure TimeStep { get; set; }
    }

    public partial interface IIfcPresentationStyle : IPersistEntity
    {
        IfcLabel? Name { get; set; }
    }

    public partial interface IIfcSurfaceStyle : IIfcPresentationStyle
    {
        /// <summary>
        /// IFC2x3 IfcSurfaceStyle also has a mandatory Side attribute before Styles, which is
        /// missing from this stub.
        /// </summary>
        IItemSet<IIfcSurfaceStyleElementSelect> Styles { get; }
    }

    public partial interface IIfcSurfaceStyleShading : IPersistEntity, IIfcSurfaceStyleElementSelect
    {
        IIfcColourRgb SurfaceColour { get; set; }
    }

    public partial interface IIfcSurfaceStyleRendering : IIfcSurfaceStyleShading
    {
        /// <summary>
        /// IFC2x3 IfcSurfaceStyleRendering also has DiffuseColour, TransmissionColour,
        /// DiffuseTransmissionColour, ReflectionColour, SpecularColour, SpecularHighlight and
        /// ReflectanceMethod; this stub declares only Transparency.
        /// </summary>
        IfcNormalisedRatioMeasure? Transparency { get; set; }
    }

    public partial interface IIfcColourSpecification : IPersistEntity
    {
        IfcLabel? Name { get; set; }
    }

    public partial interface IIfcColourRgb : IIfcColourSpecification
    {
        IfcNormalisedRatioMeasure Red { get; set; }
        IfcNormalisedRatioMeasure Green { get; set; }
        IfcNormalisedRatioMeasure Blue { get; set; }
    }

}

namespace Xbim.Ifc2x3.ProductExtension
{
    public enum IfcElementCompositionEnum
    {
        COMPLEX,
        ELEMENT,
        PARTIAL,
    }

}

namespace Xbim.Ifc2x3.UtilityResource
{
    public enum IfcStateEnum
    {
        READWRITE,
        READONLY,
        LOCKED,
        READWRITELOCKED,
        READONLYLOCKED,
    }

    public enum IfcChangeActionEnum
    {
        NOCHANGE,
        MODIFIED,
        ADDED,
        DELETED,
        MODIFIEDADDED,
        MODIFIEDDELETED,
    }

}

namespace Xbim.Ifc2x3.RepresentationResource
{
    public enum IfcGeometricProjectionEnum
    {
        GRAPH_VIEW,
        SKETCH_VIEW,
        MODEL_VIEW,
        PLAN_VIEW,
        REFLECTED_PLAN_VIEW,
        SECTION_VIEW,
        ELEVATION_VIEW,
        USERDEFINED,
        NOTDEFINED,
    }

}

namespace Xbim.Ifc2x3.ProfileResource
{
    public enum IfcProfileTypeEnum
    {
        CURVE,
        AREA,
    }

}

namespace Xbim.Ifc2x3.GeometricModelResource
{
    public enum IfcBooleanOperator
    {
        UNION,
        INTERSECTION,
        DIFFERENCE,
    }

}

namespace Xbim.Ifc2x3.MaterialResource
{
    public enum IfcLayerSetDirectionEnum
    {
        AXIS1,
        AXIS2,
        AXIS3,
    }

    public enum IfcDirectionSenseEnum
    {
        POSITIVE,
        NEGATIVE,
    }

}

namespace Xbim.Ifc2x3.MeasureResource
{
    public enum IfcUnitEnum
    {
        ABSORBEDDOSEUNIT,
        AMOUNTOFSUBSTANCEUNIT,
        AREAUNIT,
        DOSEEQUIVALENTUNIT,
        ELECTRICCAPACITANCEUNIT,
        ELECTRICCHARGEUNIT,
        ELECTRICCONDUCTANCEUNIT,
        ELECTRICCURRENTUNIT,
        ELECTRICRESISTANCEUNIT,
        ELECTRICVOLTAGEUNIT,
        ENERGYUNIT,
        FORCEUNIT,
        FREQUENCYUNIT,
        ILLUMINANCEUNIT,
        INDUCTANCEUNIT,
        LENGTHUNIT,
        LUMINOUSFLUXUNIT,
        LUMINOUSINTENSITYUNIT,
        MAGNETICFLUXDENSITYUNIT,
        MAGNETICFLUXUNIT,
        MASSUNIT,
        PLANEANGLEUNIT,
        POWERUNIT,
        PRESSUREUNIT,
        RADIOACTIVITYUNIT,
        SOLIDANGLEUNIT,
        THERMODYNAMICTEMPERATUREUNIT,
        TIMEUNIT,
        VOLUMEUNIT,
        USERDEFINED,
    }

    public enum IfcSIPrefix
    {
        EXA,
        PETA,
        TERA,
        GIGA,
        MEGA,
        KILO,
        HECTO,
        DECA,
        DECI,
        CENTI,
        MILLI,
        MICRO,
        NANO,
        PICO,
        FEMTO,
        ATTO,
    }

    public enum IfcSIUnitName
    {
        AMPERE,
        BECQUEREL,
        CANDELA,
        COULOMB,
        CUBIC_METRE,
        DEGREE_CELSIUS,
        FARAD,
        GRAM,
        GRAY,
        HENRY,
        HERTZ,
        JOULE,
        KELVIN,
        LUMEN,
        LUX,
        METRE,
        MOLE,
        NEWTON,
        OHM,
        PASCAL,
        RADIAN,
        SECOND,
        SIEMENS,
        SIEVERT,
        SQUARE_METRE,
        STERADIAN,
        TESLA,
        VOLT,
        WATT,
        WEBER,
    }

}

namespace Xbim.Ifc2x3.TimeSeriesResource
{
    public enum IfcTimeSeriesDataTypeEnum
    {
        CONTINUOUS,
        DISCRETE,
        DISCRETEBINARY,
        PIECEWISEBINARY,
        PIECEWISECONSTANT,
        PIECEWISECONTINUOUS,
        NOTDEFINED,
    }

    public enum IfcDataOriginEnum
    {
        MEASURED,
        PREDICTED,
        SIMULATED,
        USERDEFINED,
        NOTDEFINED,
    }

}
