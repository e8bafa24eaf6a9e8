// Stand-in for xbim Essentials (Xbim.Ifc4): the IFC4 entity types, interfaces, enumerations
// and defined types that 027_BimLibrary uses, with their attributes in STEP order (generated
// from a list of those entities; attributes the callers do not use keep their slot unnamed).

using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Ifc4.Kernel
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcRoot : PersistEntity, IIfcRoot
    {
        public IfcGloballyUniqueId GlobalId { get => Get<IfcGloballyUniqueId>(0); set => Set(0, value); }
        public IIfcOwnerHistory OwnerHistory { get => Get<IIfcOwnerHistory>(1); set => Set(1, value); }
        public IfcLabel? Name { get => Get<IfcLabel?>(2); set => Set(2, value); }
        public IfcText? Description { get => Get<IfcText?>(3); set => Set(3, value); }
    }

    public abstract partial class IfcObjectDefinition : IfcRoot, IIfcObjectDefinition
    {
    }

    public abstract partial class IfcObject : IfcObjectDefinition, IIfcObject
    {
        public IfcLabel? ObjectType { get => Get<IfcLabel?>(4); set => Set(4, value); }
    }

    public abstract partial class IfcContext : IfcObjectDefinition, IIfcContext
    {
        public IfcLabel? ObjectType { get => Get<IfcLabel?>(4); set => Set(4, value); }
        public IfcLabel? LongName { get => Get<IfcLabel?>(5); set => Set(5, value); }
        public IfcLabel? Phase { get => Get<IfcLabel?>(6); set => Set(6, value); }
        public IItemSet<IIfcRepresentationContext> RepresentationContexts => GetList<IIfcRepresentationContext>(7);
        public IIfcUnitAssignment UnitsInContext { get => Get<IIfcUnitAssignment>(8); set => Set(8, value); }
    }

    [ExpressType(9)]
    public partial class IfcProject : IfcContext, IIfcProject, IInstantiableEntity
    {
    }

    public abstract partial class IfcProduct : IfcObject, IIfcProduct
    {
        public IIfcObjectPlacement ObjectPlacement { get => Get<IIfcObjectPlacement>(5); set => Set(5, value); }
        public IIfcProductRepresentation Representation { get => Get<IIfcProductRepresentation>(6); set => Set(6, value); }
    }

    public abstract partial class IfcRelationship : IfcRoot, IIfcRelationship
    {
    }

    public abstract partial class IfcRelDecomposes : IfcRelationship, IIfcRelDecomposes
    {
    }

    [ExpressType(6)]
    public partial class IfcRelAggregates : IfcRelDecomposes, IIfcRelAggregates, IInstantiableEntity
    {
        public IIfcObjectDefinition RelatingObject { get => Get<IIfcObjectDefinition>(4); set => Set(4, value); }
        public IItemSet<IIfcObjectDefinition> RelatedObjects => GetList<IIfcObjectDefinition>(5);
    }

    public abstract partial class IfcRelDefines : IfcRelationship, IIfcRelDefines
    {
    }

    [ExpressType(6)]
    public partial class IfcRelDefinesByProperties : IfcRelDefines, IIfcRelDefinesByProperties, IInstantiableEntity
    {
        public IItemSet<IIfcObjectDefinition> RelatedObjects => GetList<IIfcObjectDefinition>(4);
        public IIfcPropertySetDefinitionSelect RelatingPropertyDefinition { get => Get<IIfcPropertySetDefinitionSelect>(5); set => Set(5, value); }
    }

    public abstract partial class IfcRelAssociates : IfcRelationship, IIfcRelAssociates
    {
        public IItemSet<IIfcDefinitionSelect> RelatedObjects => GetList<IIfcDefinitionSelect>(4);
    }

    public abstract partial class IfcRelConnects : IfcRelationship, IIfcRelConnects
    {
    }

    public abstract partial class IfcPropertyDefinition : IfcRoot, IIfcPropertyDefinition
    {
    }

    public abstract partial class IfcPropertySetDefinition : IfcPropertyDefinition, IIfcPropertySetDefinition
    {
    }

    [ExpressType(5)]
    public partial class IfcPropertySet : IfcPropertySetDefinition, IIfcPropertySet, IInstantiableEntity
    {
        public IItemSet<IIfcProperty> HasProperties => GetList<IIfcProperty>(4);
    }

    public abstract partial class IfcQuantitySet : IfcPropertySetDefinition, IIfcQuantitySet
    {
    }

}

namespace Xbim.Ifc4.ProductExtension
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    [ExpressType(6)]
    public partial class IfcElementQuantity : IfcQuantitySet, IIfcElementQuantity, IInstantiableEntity
    {
        public IfcLabel? MethodOfMeasurement { get => Get<IfcLabel?>(4); set => Set(4, value); }
        public IItemSet<IIfcPhysicalQuantity> Quantities => GetList<IIfcPhysicalQuantity>(5);
    }

    [ExpressType(6)]
    public partial class IfcRelAssociatesMaterial : IfcRelAssociates, IIfcRelAssociatesMaterial, IInstantiableEntity
    {
        public IIfcMaterialSelect RelatingMaterial { get => Get<IIfcMaterialSelect>(5); set => Set(5, value); }
    }

    public abstract partial class IfcElement : IfcProduct, IIfcElement
    {
        public IfcIdentifier? Tag { get => Get<IfcIdentifier?>(7); set => Set(7, value); }
    }

    public abstract partial class IfcBuildingElement : IfcElement, IIfcBuildingElement
    {
    }

    public abstract partial class IfcElementComponent : IfcElement, IIfcElementComponent
    {
    }

    [ExpressType(8)]
    public partial class IfcFurnishingElement : IfcElement, IIfcFurnishingElement, IInstantiableEntity
    {
    }

    [ExpressType(8)]
    public partial class IfcVirtualElement : IfcElement, IIfcVirtualElement, IInstantiableEntity
    {
    }

    [ExpressType(8)]
    public partial class IfcDistributionElement : IfcElement, IIfcDistributionElement, IInstantiableEntity
    {
    }

    [ExpressType(8)]
    public partial class IfcDistributionFlowElement : IfcDistributionElement, IIfcDistributionFlowElement, IInstantiableEntity
    {
    }

    public abstract partial class IfcFeatureElement : IfcElement, IIfcFeatureElement
    {
    }

    public abstract partial class IfcFeatureElementSubtraction : IfcFeatureElement, IIfcFeatureElementSubtraction
    {
    }

    [ExpressType(9)]
    public partial class IfcOpeningElement : IfcFeatureElementSubtraction, IIfcOpeningElement, IInstantiableEntity
    {
        public IfcOpeningElementTypeEnum? PredefinedType { get => Get<IfcOpeningElementTypeEnum?>(8); set => Set(8, value); }
    }

    public abstract partial class IfcSpatialElement : IfcProduct, IIfcSpatialElement
    {
        public IfcLabel? LongName { get => Get<IfcLabel?>(7); set => Set(7, value); }
    }

    public abstract partial class IfcSpatialStructureElement : IfcSpatialElement, IIfcSpatialStructureElement
    {
        public IfcElementCompositionEnum? CompositionType { get => Get<IfcElementCompositionEnum?>(8); set => Set(8, value); }
    }

    [ExpressType(14)]
    public partial class IfcSite : IfcSpatialStructureElement, IIfcSite, IInstantiableEntity
    {
    }

    [ExpressType(12)]
    public partial class IfcBuilding : IfcSpatialStructureElement, IIfcBuilding, IInstantiableEntity
    {
    }

    [ExpressType(10)]
    public partial class IfcBuildingStorey : IfcSpatialStructureElement, IIfcBuildingStorey, IInstantiableEntity
    {
        public IfcLengthMeasure? Elevation { get => Get<IfcLengthMeasure?>(9); set => Set(9, value); }
    }

    [ExpressType(11)]
    public partial class IfcSpace : IfcSpatialStructureElement, IIfcSpace, IInstantiableEntity
    {
        public IfcLengthMeasure? ElevationWithFlooring { get => Get<IfcLengthMeasure?>(10); set => Set(10, value); }
    }

    [ExpressType(6)]
    public partial class IfcRelVoidsElement : IfcRelDecomposes, IIfcRelVoidsElement, IInstantiableEntity
    {
        /// <summary>
        /// In the IFC4 schema and in xbim, IfcElement also has the inverse HasOpenings and
        /// IfcFeatureElementSubtraction has VoidsElements. This stub declares neither. The only way
        /// to find the openings of a wall here is to scan the IfcRelVoidsElement instances and
        /// match RelatingBuildingElement.
        /// </summary>
        public IIfcElement RelatingBuildingElement { get => Get<IIfcElement>(4); set => Set(4, value); }
        public IIfcFeatureElementSubtraction RelatedOpeningElement { get => Get<IIfcFeatureElementSubtraction>(5); set => Set(5, value); }
    }

    [ExpressType(6)]
    public partial class IfcRelFillsElement : IfcRelConnects, IIfcRelFillsElement, IInstantiableEntity
    {
        /// <summary>
        /// The library also offers this link from both ends: IfcOpeningElement.HasFillings and
        /// IfcElement.FillsVoids. The stub leaves both out, so a door or window can be tied to its
        /// opening only by searching the IfcRelFillsElement instances.
        /// </summary>
        public IIfcOpeningElement RelatingOpeningElement { get => Get<IIfcOpeningElement>(4); set => Set(4, value); }
        public IIfcElement RelatedBuildingElement { get => Get<IIfcElement>(5); set => Set(5, value); }
    }

    [ExpressType(7)]
    public partial class IfcRelConnectsElements : IfcRelConnects, IIfcRelConnectsElements, IInstantiableEntity
    {
        public IIfcElement RelatingElement { get => Get<IIfcElement>(5); set => Set(5, value); }
        public IIfcElement RelatedElement { get => Get<IIfcElement>(6); set => Set(6, value); }
    }

    [ExpressType(6)]
    public partial class IfcRelContainedInSpatialStructure : IfcRelConnects, IIfcRelContainedInSpatialStructure, IInstantiableEntity
    {
        /// <summary>
        /// In xbim, IfcSpatialElement.ContainsElements and IfcElement.ContainedInStructure are
        /// inverse views of this relation. The stub has no inverse properties, so finding the
        /// storey that holds an element means scanning every IfcRelContainedInSpatialStructure for
        /// that element in RelatedElements.
        /// </summary>
        public IItemSet<IIfcProduct> RelatedElements => GetList<IIfcProduct>(4);
        public IIfcSpatialElement RelatingStructure { get => Get<IIfcSpatialElement>(5); set => Set(5, value); }
    }

}

namespace Xbim.Ifc4.SharedBldgElements
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    [ExpressType(11)]
    public partial class IfcRelConnectsPathElements : IfcRelConnectsElements, IIfcRelConnectsPathElements, IInstantiableEntity
    {
    }

    [ExpressType(9)]
    public partial class IfcWall : IfcBuildingElement, IIfcWall, IInstantiableEntity
    {
    }

    [ExpressType(9)]
    public partial class IfcWallStandardCase : IfcWall, IIfcWallStandardCase, IInstantiableEntity
    {
    }

    [ExpressType(13)]
    public partial class IfcDoor : IfcBuildingElement, IIfcDoor, IInstantiableEntity
    {
        public IfcPositiveLengthMeasure? OverallHeight { get => Get<IfcPositiveLengthMeasure?>(8); set => Set(8, value); }
        public IfcPositiveLengthMeasure? OverallWidth { get => Get<IfcPositiveLengthMeasure?>(9); set => Set(9, value); }
        public IfcDoorTypeEnum? PredefinedType { get => Get<IfcDoorTypeEnum?>(10); set => Set(10, value); }
    }

    [ExpressType(13)]
    public partial class IfcWindow : IfcBuildingElement, IIfcWindow, IInstantiableEntity
    {
        public IfcPositiveLengthMeasure? OverallHeight { get => Get<IfcPositiveLengthMeasure?>(8); set => Set(8, value); }
        public IfcPositiveLengthMeasure? OverallWidth { get => Get<IfcPositiveLengthMeasure?>(9); set => Set(9, value); }
        public IfcWindowTypeEnum? PredefinedType { get => Get<IfcWindowTypeEnum?>(10); set => Set(10, value); }
    }

    [ExpressType(9)]
    public partial class IfcSlab : IfcBuildingElement, IIfcSlab, IInstantiableEntity
    {
    }

    [ExpressType(9)]
    public partial class IfcCovering : IfcBuildingElement, IIfcCovering, IInstantiableEntity
    {
    }

    [ExpressType(9)]
    public partial class IfcBuildingElementProxy : IfcBuildingElement, IIfcBuildingElementProxy, IInstantiableEntity
    {
    }

}

namespace Xbim.Ifc4.SharedFacilitiesElements
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    [ExpressType(9)]
    public partial class IfcFurniture : IfcFurnishingElement, IIfcFurniture, IInstantiableEntity
    {
    }

}

namespace Xbim.Ifc4.SharedBldgServiceElements
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    [ExpressType(8)]
    public partial class IfcFlowController : IfcDistributionFlowElement, IIfcFlowController, IInstantiableEntity
    {
    }

    [ExpressType(8)]
    public partial class IfcFlowTerminal : IfcDistributionFlowElement, IIfcFlowTerminal, IInstantiableEntity
    {
    }

}

namespace Xbim.Ifc4.UtilityResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    [ExpressType(8)]
    public partial class IfcOwnerHistory : PersistEntity, IIfcOwnerHistory, IInstantiableEntity
    {
        public IIfcPersonAndOrganization OwningUser { get => Get<IIfcPersonAndOrganization>(0); set => Set(0, value); }
        public IIfcApplication OwningApplication { get => Get<IIfcApplication>(1); set => Set(1, value); }
        public IfcStateEnum? State { get => Get<IfcStateEnum?>(2); set => Set(2, value); }
        public IfcChangeActionEnum? ChangeAction { get => Get<IfcChangeActionEnum?>(3); set => Set(3, value); }
        public IfcTimeStamp CreationDate { get => Get<IfcTimeStamp>(7); set => Set(7, value); }
    }

    [ExpressType(4)]
    public partial class IfcApplication : PersistEntity, IIfcApplication, IInstantiableEntity
    {
        public IIfcOrganization ApplicationDeveloper { get => Get<IIfcOrganization>(0); set => Set(0, value); }
        public IfcLabel Version { get => Get<IfcLabel>(1); set => Set(1, value); }
        public IfcLabel ApplicationFullName { get => Get<IfcLabel>(2); set => Set(2, value); }
        public IfcIdentifier ApplicationIdentifier { get => Get<IfcIdentifier>(3); set => Set(3, value); }
    }

}

namespace Xbim.Ifc4.ActorResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    [ExpressType(8)]
    public partial class IfcPerson : PersistEntity, IIfcPerson, IInstantiableEntity
    {
        public IfcLabel? FamilyName { get => Get<IfcLabel?>(1); set => Set(1, value); }
        public IfcLabel? GivenName { get => Get<IfcLabel?>(2); set => Set(2, value); }
    }

    [ExpressType(5)]
    public partial class IfcOrganization : PersistEntity, IIfcOrganization, IInstantiableEntity
    {
        public IfcLabel Name { get => Get<IfcLabel>(1); set => Set(1, value); }
    }

    [ExpressType(3)]
    public partial class IfcPersonAndOrganization : PersistEntity, IIfcPersonAndOrganization, IInstantiableEntity
    {
        public IIfcPerson ThePerson { get => Get<IIfcPerson>(0); set => Set(0, value); }
        public IIfcOrganization TheOrganization { get => Get<IIfcOrganization>(1); set => Set(1, value); }
    }

    public abstract partial class IfcAddress : PersistEntity, IIfcAddress
    {
    }

    [ExpressType(10)]
    public partial class IfcPostalAddress : IfcAddress, IIfcPostalAddress, IInstantiableEntity
    {
        public IfcLabel? InternalLocation { get => Get<IfcLabel?>(3); set => Set(3, value); }
        public IItemSet<IfcLabel> AddressLines => GetList<IfcLabel>(4);
        public IfcLabel? Town { get => Get<IfcLabel?>(6); set => Set(6, value); }
        public IfcLabel? PostalCode { get => Get<IfcLabel?>(8); set => Set(8, value); }
    }

    [ExpressType(9)]
    public partial class IfcTelecomAddress : IfcAddress, IIfcTelecomAddress, IInstantiableEntity
    {
        public IItemSet<IfcLabel> TelephoneNumbers => GetList<IfcLabel>(3);
        public IItemSet<IfcLabel> ElectronicMailAddresses => GetList<IfcLabel>(6);
    }

}

namespace Xbim.Ifc4.GeometryResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcRepresentationItem : PersistEntity, IIfcRepresentationItem
    {
    }

    public abstract partial class IfcGeometricRepresentationItem : IfcRepresentationItem, IIfcGeometricRepresentationItem
    {
    }

    public abstract partial class IfcPoint : IfcGeometricRepresentationItem, IIfcPoint
    {
    }

    [ExpressType(1)]
    public partial class IfcCartesianPoint : IfcPoint, IIfcCartesianPoint, IInstantiableEntity
    {
        /// <summary>
        /// The library's point also has X, Y, Z and Dim helpers that read from Coordinates. Here
        /// the coordinates can only be reached through this list, by position, and a missing third
        /// entry is not turned into a default.
        /// </summary>
        public IItemSet<IfcLengthMeasure> Coordinates => GetList<IfcLengthMeasure>(0);
    }

    [ExpressType(1)]
    public partial class IfcDirection : IfcGeometricRepresentationItem, IIfcDirection, IInstantiableEntity
    {
        public IItemSet<IfcReal> DirectionRatios => GetList<IfcReal>(0);
    }

    public abstract partial class IfcPlacement : IfcGeometricRepresentationItem, IIfcPlacement
    {
        public IIfcCartesianPoint Location { get => Get<IIfcCartesianPoint>(0); set => Set(0, value); }
    }

    [ExpressType(2)]
    public partial class IfcAxis2Placement2D : IfcPlacement, IIfcAxis2Placement2D, IInstantiableEntity
    {
        public IIfcDirection RefDirection { get => Get<IIfcDirection>(1); set => Set(1, value); }
    }

    [ExpressType(3)]
    public partial class IfcAxis2Placement3D : IfcPlacement, IIfcAxis2Placement3D, IInstantiableEntity
    {
        public IIfcDirection Axis { get => Get<IIfcDirection>(1); set => Set(1, value); }
        public IIfcDirection RefDirection { get => Get<IIfcDirection>(2); set => Set(2, value); }
    }

    public abstract partial class IfcCurve : IfcGeometricRepresentationItem, IIfcCurve
    {
    }

    public abstract partial class IfcBoundedCurve : IfcCurve, IIfcBoundedCurve
    {
    }

    [ExpressType(1)]
    public partial class IfcPolyline : IfcBoundedCurve, IIfcPolyline, IInstantiableEntity
    {
        public IItemSet<IIfcCartesianPoint> Points => GetList<IIfcCartesianPoint>(0);
    }

    [ExpressType(5)]
    public partial class IfcTrimmedCurve : IfcBoundedCurve, IIfcTrimmedCurve, IInstantiableEntity
    {
        public IIfcCurve BasisCurve { get => Get<IIfcCurve>(0); set => Set(0, value); }
        public IItemSet<IIfcTrimmingSelect> Trim1 => GetList<IIfcTrimmingSelect>(1);
        public IItemSet<IIfcTrimmingSelect> Trim2 => GetList<IIfcTrimmingSelect>(2);
        public IfcBoolean SenseAgreement { get => Get<IfcBoolean>(3); set => Set(3, value); }
    }

    public abstract partial class IfcConic : IfcCurve, IIfcConic
    {
        public IIfcAxis2Placement Position { get => Get<IIfcAxis2Placement>(0); set => Set(0, value); }
    }

    [ExpressType(2)]
    public partial class IfcCircle : IfcConic, IIfcCircle, IInstantiableEntity
    {
        public IfcPositiveLengthMeasure Radius { get => Get<IfcPositiveLengthMeasure>(1); set => Set(1, value); }
    }

    [ExpressType(2)]
    public partial class IfcCompositeCurve : IfcBoundedCurve, IIfcCompositeCurve, IInstantiableEntity
    {
        public IItemSet<IIfcCompositeCurveSegment> Segments => GetList<IIfcCompositeCurveSegment>(0);
    }

    public abstract partial class IfcSegment : IfcGeometricRepresentationItem, IIfcSegment
    {
    }

    [ExpressType(3)]
    public partial class IfcCompositeCurveSegment : IfcSegment, IIfcCompositeCurveSegment, IInstantiableEntity
    {
        public IfcBoolean SameSense { get => Get<IfcBoolean>(1); set => Set(1, value); }
        public IIfcCurve ParentCurve { get => Get<IIfcCurve>(2); set => Set(2, value); }
    }

}

namespace Xbim.Ifc4.GeometricConstraintResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcObjectPlacement : PersistEntity, IIfcObjectPlacement
    {
    }

    [ExpressType(2)]
    public partial class IfcLocalPlacement : IfcObjectPlacement, IIfcLocalPlacement, IInstantiableEntity
    {
        public IIfcObjectPlacement PlacementRelTo { get => Get<IIfcObjectPlacement>(0); set => Set(0, value); }
        public IIfcAxis2Placement RelativePlacement { get => Get<IIfcAxis2Placement>(1); set => Set(1, value); }
    }

}

namespace Xbim.Ifc4.RepresentationResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcRepresentationContext : PersistEntity, IIfcRepresentationContext
    {
        public IfcLabel? ContextIdentifier { get => Get<IfcLabel?>(0); set => Set(0, value); }
        public IfcLabel? ContextType { get => Get<IfcLabel?>(1); set => Set(1, value); }
    }

    [ExpressType(6)]
    public partial class IfcGeometricRepresentationContext : IfcRepresentationContext, IIfcGeometricRepresentationContext, IInstantiableEntity
    {
        public IfcDimensionCount CoordinateSpaceDimension { get => Get<IfcDimensionCount>(2); set => Set(2, value); }
        public IfcReal? Precision { get => Get<IfcReal?>(3); set => Set(3, value); }
        public IIfcAxis2Placement WorldCoordinateSystem { get => Get<IIfcAxis2Placement>(4); set => Set(4, value); }
        public IIfcDirection TrueNorth { get => Get<IIfcDirection>(5); set => Set(5, value); }
    }

    [ExpressType(10, 2,3,4,5)]
    public partial class IfcGeometricRepresentationSubContext : IfcGeometricRepresentationContext, IIfcGeometricRepresentationSubContext, IInstantiableEntity
    {
        /// <summary>
        /// In the IFC4 schema a sub-context derives CoordinateSpaceDimension, Precision,
        /// WorldCoordinateSystem and TrueNorth from ParentContext, and xbim returns the parent's
        /// values for them. In this stub the inherited properties read and write slots 2 to 5 of
        /// the sub-context itself, so they show whatever was stored there and not the parent's
        /// values.
        /// </summary>
        public IIfcGeometricRepresentationContext ParentContext { get => Get<IIfcGeometricRepresentationContext>(6); set => Set(6, value); }
        public IfcGeometricProjectionEnum TargetView { get => Get<IfcGeometricProjectionEnum>(8); set => Set(8, value); }
    }

    public abstract partial class IfcRepresentation : PersistEntity, IIfcRepresentation
    {
        public IIfcRepresentationContext ContextOfItems { get => Get<IIfcRepresentationContext>(0); set => Set(0, value); }
        public IfcLabel? RepresentationIdentifier { get => Get<IfcLabel?>(1); set => Set(1, value); }
        public IfcLabel? RepresentationType { get => Get<IfcLabel?>(2); set => Set(2, value); }
        public IItemSet<IIfcRepresentationItem> Items => GetList<IIfcRepresentationItem>(3);
    }

    public abstract partial class IfcShapeModel : IfcRepresentation, IIfcShapeModel
    {
    }

    [ExpressType(4)]
    public partial class IfcShapeRepresentation : IfcShapeModel, IIfcShapeRepresentation, IInstantiableEntity
    {
    }

    public abstract partial class IfcProductRepresentation : PersistEntity, IIfcProductRepresentation
    {
        public IfcLabel? Name { get => Get<IfcLabel?>(0); set => Set(0, value); }
        public IfcText? Description { get => Get<IfcText?>(1); set => Set(1, value); }
        public IItemSet<IIfcRepresentation> Representations => GetList<IIfcRepresentation>(2);
    }

    [ExpressType(3)]
    public partial class IfcProductDefinitionShape : IfcProductRepresentation, IIfcProductDefinitionShape, IInstantiableEntity
    {
    }

}

namespace Xbim.Ifc4.ProfileResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcProfileDef : PersistEntity, IIfcProfileDef
    {
        public IfcProfileTypeEnum ProfileType { get => Get<IfcProfileTypeEnum>(0); set => Set(0, value); }
        public IfcLabel? ProfileName { get => Get<IfcLabel?>(1); set => Set(1, value); }
    }

    public abstract partial class IfcParameterizedProfileDef : IfcProfileDef, IIfcParameterizedProfileDef
    {
        public IIfcAxis2Placement2D Position { get => Get<IIfcAxis2Placement2D>(2); set => Set(2, value); }
    }

    [ExpressType(5)]
    public partial class IfcRectangleProfileDef : IfcParameterizedProfileDef, IIfcRectangleProfileDef, IInstantiableEntity
    {
        public IfcPositiveLengthMeasure XDim { get => Get<IfcPositiveLengthMeasure>(3); set => Set(3, value); }
        public IfcPositiveLengthMeasure YDim { get => Get<IfcPositiveLengthMeasure>(4); set => Set(4, value); }
    }

    [ExpressType(3)]
    public partial class IfcArbitraryClosedProfileDef : IfcProfileDef, IIfcArbitraryClosedProfileDef, IInstantiableEntity
    {
        public IIfcCurve OuterCurve { get => Get<IIfcCurve>(2); set => Set(2, value); }
    }

}

namespace Xbim.Ifc4.GeometricModelResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcSolidModel : IfcGeometricRepresentationItem, IIfcSolidModel
    {
    }

    public abstract partial class IfcSweptAreaSolid : IfcSolidModel, IIfcSweptAreaSolid
    {
        public IIfcProfileDef SweptArea { get => Get<IIfcProfileDef>(0); set => Set(0, value); }
        public IIfcAxis2Placement3D Position { get => Get<IIfcAxis2Placement3D>(1); set => Set(1, value); }
    }

    [ExpressType(4)]
    public partial class IfcExtrudedAreaSolid : IfcSweptAreaSolid, IIfcExtrudedAreaSolid, IInstantiableEntity
    {
        public IIfcDirection ExtrudedDirection { get => Get<IIfcDirection>(2); set => Set(2, value); }
        public IfcPositiveLengthMeasure Depth { get => Get<IfcPositiveLengthMeasure>(3); set => Set(3, value); }
    }

    public abstract partial class IfcManifoldSolidBrep : IfcSolidModel, IIfcManifoldSolidBrep
    {
        public IIfcClosedShell Outer { get => Get<IIfcClosedShell>(0); set => Set(0, value); }
    }

    [ExpressType(1)]
    public partial class IfcFacetedBrep : IfcManifoldSolidBrep, IIfcFacetedBrep, IInstantiableEntity
    {
    }

    [ExpressType(3)]
    public partial class IfcBooleanResult : IfcGeometricRepresentationItem, IIfcBooleanResult, IInstantiableEntity
    {
        public IfcBooleanOperator Operator { get => Get<IfcBooleanOperator>(0); set => Set(0, value); }
        public IIfcBooleanOperand FirstOperand { get => Get<IIfcBooleanOperand>(1); set => Set(1, value); }
        public IIfcBooleanOperand SecondOperand { get => Get<IIfcBooleanOperand>(2); set => Set(2, value); }
    }

    [ExpressType(3)]
    public partial class IfcBooleanClippingResult : IfcBooleanResult, IIfcBooleanClippingResult, IInstantiableEntity
    {
    }

    [ExpressType(2)]
    public partial class IfcHalfSpaceSolid : IfcGeometricRepresentationItem, IIfcHalfSpaceSolid, IInstantiableEntity
    {
    }

    [ExpressType(4)]
    public partial class IfcPolygonalBoundedHalfSpace : IfcHalfSpaceSolid, IIfcPolygonalBoundedHalfSpace, IInstantiableEntity
    {
        public IIfcAxis2Placement3D Position { get => Get<IIfcAxis2Placement3D>(2); set => Set(2, value); }
        public IIfcBoundedCurve PolygonalBoundary { get => Get<IIfcBoundedCurve>(3); set => Set(3, value); }
    }

}

namespace Xbim.Ifc4.TopologyResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcTopologicalRepresentationItem : IfcRepresentationItem, IIfcTopologicalRepresentationItem
    {
    }

    public abstract partial class IfcLoop : IfcTopologicalRepresentationItem, IIfcLoop
    {
    }

    [ExpressType(1)]
    public partial class IfcPolyLoop : IfcLoop, IIfcPolyLoop, IInstantiableEntity
    {
        public IItemSet<IIfcCartesianPoint> Polygon => GetList<IIfcCartesianPoint>(0);
    }

    [ExpressType(2)]
    public partial class IfcFaceBound : IfcTopologicalRepresentationItem, IIfcFaceBound, IInstantiableEntity
    {
        public IIfcLoop Bound { get => Get<IIfcLoop>(0); set => Set(0, value); }
        public IfcBoolean Orientation { get => Get<IfcBoolean>(1); set => Set(1, value); }
    }

    [ExpressType(2)]
    public partial class IfcFaceOuterBound : IfcFaceBound, IIfcFaceOuterBound, IInstantiableEntity
    {
    }

    [ExpressType(1)]
    public partial class IfcFace : IfcTopologicalRepresentationItem, IIfcFace, IInstantiableEntity
    {
        public IItemSet<IIfcFaceBound> Bounds => GetList<IIfcFaceBound>(0);
    }

    public abstract partial class IfcConnectedFaceSet : IfcTopologicalRepresentationItem, IIfcConnectedFaceSet
    {
        public IItemSet<IIfcFace> CfsFaces => GetList<IIfcFace>(0);
    }

    [ExpressType(1)]
    public partial class IfcClosedShell : IfcConnectedFaceSet, IIfcClosedShell, IInstantiableEntity
    {
    }

}

namespace Xbim.Ifc4.MaterialResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcMaterialDefinition : PersistEntity, IIfcMaterialDefinition
    {
    }

    [ExpressType(3)]
    public partial class IfcMaterial : IfcMaterialDefinition, IIfcMaterial, IInstantiableEntity
    {
        public IfcLabel Name { get => Get<IfcLabel>(0); set => Set(0, value); }
    }

    [ExpressType(7)]
    public partial class IfcMaterialLayer : IfcMaterialDefinition, IIfcMaterialLayer, IInstantiableEntity
    {
        public IIfcMaterial Material { get => Get<IIfcMaterial>(0); set => Set(0, value); }
        public IfcNonNegativeLengthMeasure LayerThickness { get => Get<IfcNonNegativeLengthMeasure>(1); set => Set(1, value); }
    }

    [ExpressType(3)]
    public partial class IfcMaterialLayerSet : IfcMaterialDefinition, IIfcMaterialLayerSet, IInstantiableEntity
    {
        /// <summary>
        /// IFC4 and xbim give a layer set the derived attribute TotalThickness, which is the sum of
        /// its layers' LayerThickness. This stub does not provide it, so a caller that needs the
        /// total has to add up MaterialLayers itself.
        /// </summary>
        public IItemSet<IIfcMaterialLayer> MaterialLayers => GetList<IIfcMaterialLayer>(0);
        public IfcLabel? LayerSetName { get => Get<IfcLabel?>(1); set => Set(1, value); }
    }

    public abstract partial class IfcMaterialUsageDefinition : PersistEntity, IIfcMaterialUsageDefinition
    {
    }

    [ExpressType(5)]
    public partial class IfcMaterialLayerSetUsage : IfcMaterialUsageDefinition, IIfcMaterialLayerSetUsage, IInstantiableEntity
    {
        public IIfcMaterialLayerSet ForLayerSet { get => Get<IIfcMaterialLayerSet>(0); set => Set(0, value); }
        public IfcLayerSetDirectionEnum LayerSetDirection { get => Get<IfcLayerSetDirectionEnum>(1); set => Set(1, value); }
        public IfcDirectionSenseEnum DirectionSense { get => Get<IfcDirectionSenseEnum>(2); set => Set(2, value); }
        public IfcLengthMeasure OffsetFromReferenceLine { get => Get<IfcLengthMeasure>(3); set => Set(3, value); }
    }

    [ExpressType(1)]
    public partial class IfcMaterialList : PersistEntity, IIfcMaterialList, IInstantiableEntity
    {
        public IItemSet<IIfcMaterial> Materials => GetList<IIfcMaterial>(0);
    }

}

namespace Xbim.Ifc4.PresentationOrganizationResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    [ExpressType(4)]
    public partial class IfcPresentationLayerAssignment : PersistEntity, IIfcPresentationLayerAssignment, IInstantiableEntity
    {
        public IfcLabel Name { get => Get<IfcLabel>(0); set => Set(0, value); }
        public IItemSet<IIfcLayeredItem> AssignedItems => GetList<IIfcLayeredItem>(2);
    }

}

namespace Xbim.Ifc4.MeasureResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcNamedUnit : PersistEntity, IIfcNamedUnit
    {
        public IIfcDimensionalExponents Dimensions { get => Get<IIfcDimensionalExponents>(0); set => Set(0, value); }
        public IfcUnitEnum UnitType { get => Get<IfcUnitEnum>(1); set => Set(1, value); }
    }

    [ExpressType(4, 0)]
    public partial class IfcSIUnit : IfcNamedUnit, IIfcSIUnit, IInstantiableEntity
    {
        /// <summary>
        /// In the IFC4 schema an SI unit's Dimensions is derived from Name, and xbim computes it
        /// that way. Here the inherited Dimensions property reads slot 0 like any stored attribute,
        /// so a stub SI unit has no dimensions unless something was set there.
        /// </summary>
        public IfcSIPrefix? Prefix { get => Get<IfcSIPrefix?>(2); set => Set(2, value); }
        public IfcSIUnitName Name { get => Get<IfcSIUnitName>(3); set => Set(3, value); }
    }

    [ExpressType(3)]
    public partial class IfcContextDependentUnit : IfcNamedUnit, IIfcContextDependentUnit, IInstantiableEntity
    {
        public IfcLabel Name { get => Get<IfcLabel>(2); set => Set(2, value); }
    }

    [ExpressType(4)]
    public partial class IfcConversionBasedUnit : IfcNamedUnit, IIfcConversionBasedUnit, IInstantiableEntity
    {
        public IfcLabel Name { get => Get<IfcLabel>(2); set => Set(2, value); }
        public IIfcMeasureWithUnit ConversionFactor { get => Get<IIfcMeasureWithUnit>(3); set => Set(3, value); }
    }

    [ExpressType(1)]
    public partial class IfcUnitAssignment : PersistEntity, IIfcUnitAssignment, IInstantiableEntity
    {
        public IItemSet<IIfcUnit> Units => GetList<IIfcUnit>(0);
    }

    [ExpressType(7)]
    public partial class IfcDimensionalExponents : PersistEntity, IIfcDimensionalExponents, IInstantiableEntity
    {
        public long LengthExponent { get => Get<long>(0); set => Set(0, value); }
        public long MassExponent { get => Get<long>(1); set => Set(1, value); }
        public long TimeExponent { get => Get<long>(2); set => Set(2, value); }
        public long ElectricCurrentExponent { get => Get<long>(3); set => Set(3, value); }
        public long ThermodynamicTemperatureExponent { get => Get<long>(4); set => Set(4, value); }
        public long AmountOfSubstanceExponent { get => Get<long>(5); set => Set(5, value); }
        public long LuminousIntensityExponent { get => Get<long>(6); set => Set(6, value); }
    }

    [ExpressType(2)]
    public partial class IfcMeasureWithUnit : PersistEntity, IIfcMeasureWithUnit, IInstantiableEntity
    {
        public IIfcValue ValueComponent { get => Get<IIfcValue>(0); set => Set(0, value); }
        public IIfcUnit UnitComponent { get => Get<IIfcUnit>(1); set => Set(1, value); }
    }

}

namespace Xbim.Ifc4.PropertyResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcPropertyAbstraction : PersistEntity, IIfcPropertyAbstraction
    {
    }

    public abstract partial class IfcProperty : IfcPropertyAbstraction, IIfcProperty
    {
        public IfcIdentifier Name { get => Get<IfcIdentifier>(0); set => Set(0, value); }
        public IfcText? Description { get => Get<IfcText?>(1); set => Set(1, value); }
    }

    public abstract partial class IfcSimpleProperty : IfcProperty, IIfcSimpleProperty
    {
    }

    [ExpressType(4)]
    public partial class IfcPropertySingleValue : IfcSimpleProperty, IIfcPropertySingleValue, IInstantiableEntity
    {
        public IIfcValue NominalValue { get => Get<IIfcValue>(2); set => Set(2, value); }
        public IIfcUnit Unit { get => Get<IIfcUnit>(3); set => Set(3, value); }
    }

    [ExpressType(6)]
    public partial class IfcPropertyBoundedValue : IfcSimpleProperty, IIfcPropertyBoundedValue, IInstantiableEntity
    {
        public IIfcValue UpperBoundValue { get => Get<IIfcValue>(2); set => Set(2, value); }
        public IIfcValue LowerBoundValue { get => Get<IIfcValue>(3); set => Set(3, value); }
        public IIfcUnit Unit { get => Get<IIfcUnit>(4); set => Set(4, value); }
    }

    [ExpressType(8)]
    public partial class IfcPropertyTableValue : IfcSimpleProperty, IIfcPropertyTableValue, IInstantiableEntity
    {
        public IItemSet<IIfcValue> DefiningValues => GetList<IIfcValue>(2);
        public IItemSet<IIfcValue> DefinedValues => GetList<IIfcValue>(3);
        public IIfcUnit DefinedUnit { get => Get<IIfcUnit>(6); set => Set(6, value); }
    }

    [ExpressType(4)]
    public partial class IfcPropertyListValue : IfcSimpleProperty, IIfcPropertyListValue, IInstantiableEntity
    {
        public IItemSet<IIfcValue> ListValues => GetList<IIfcValue>(2);
    }

    [ExpressType(4)]
    public partial class IfcPropertyReferenceValue : IfcSimpleProperty, IIfcPropertyReferenceValue, IInstantiableEntity
    {
        public IIfcObjectReferenceSelect PropertyReference { get => Get<IIfcObjectReferenceSelect>(3); set => Set(3, value); }
    }

}

namespace Xbim.Ifc4.QuantityResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcPhysicalQuantity : PersistEntity, IIfcPhysicalQuantity
    {
        public IfcLabel Name { get => Get<IfcLabel>(0); set => Set(0, value); }
        public IfcText? Description { get => Get<IfcText?>(1); set => Set(1, value); }
    }

    public abstract partial class IfcPhysicalSimpleQuantity : IfcPhysicalQuantity, IIfcPhysicalSimpleQuantity
    {
        public IIfcNamedUnit Unit { get => Get<IIfcNamedUnit>(2); set => Set(2, value); }
    }

    [ExpressType(5)]
    public partial class IfcQuantityLength : IfcPhysicalSimpleQuantity, IIfcQuantityLength, IInstantiableEntity
    {
        public IfcLengthMeasure LengthValue { get => Get<IfcLengthMeasure>(3); set => Set(3, value); }
    }

    [ExpressType(5)]
    public partial class IfcQuantityArea : IfcPhysicalSimpleQuantity, IIfcQuantityArea, IInstantiableEntity
    {
        public IfcAreaMeasure AreaValue { get => Get<IfcAreaMeasure>(3); set => Set(3, value); }
    }

    [ExpressType(5)]
    public partial class IfcQuantityCount : IfcPhysicalSimpleQuantity, IIfcQuantityCount, IInstantiableEntity
    {
        public IfcCountMeasure CountValue { get => Get<IfcCountMeasure>(3); set => Set(3, value); }
    }

}

namespace Xbim.Ifc4.ExternalReferenceResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcExternalReference : PersistEntity, IIfcExternalReference
    {
        public IfcURIReference? Location { get => Get<IfcURIReference?>(0); set => Set(0, value); }
        public IfcLabel? Name { get => Get<IfcLabel?>(2); set => Set(2, value); }
    }

    [ExpressType(5)]
    public partial class IfcDocumentReference : IfcExternalReference, IIfcDocumentReference, IInstantiableEntity
    {
    }

}

namespace Xbim.Ifc4.DateTimeResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcTimeSeries : PersistEntity, IIfcTimeSeries
    {
        public IfcLabel Name { get => Get<IfcLabel>(0); set => Set(0, value); }
        public IfcText? Description { get => Get<IfcText?>(1); set => Set(1, value); }
        public IfcDateTime StartTime { get => Get<IfcDateTime>(2); set => Set(2, value); }
        public IfcDateTime EndTime { get => Get<IfcDateTime>(3); set => Set(3, value); }
        public IfcTimeSeriesDataTypeEnum TimeSeriesDataType { get => Get<IfcTimeSeriesDataTypeEnum>(4); set => Set(4, value); }
        public IfcDataOriginEnum DataOrigin { get => Get<IfcDataOriginEnum>(5); set => Set(5, value); }
    }

    [ExpressType(10)]
    public partial class IfcRegularTimeSeries : IfcTimeSeries, IIfcRegularTimeSeries, IInstantiableEntity
    {
        public IfcTimeMeasure TimeStep { get => Get<IfcTimeMeasure>(8); set => Set(8, value); }
    }

}

namespace Xbim.Ifc4.PresentationAppearanceResource
{
    using Xbim.Ifc4.ActorResource;
    using Xbim.Ifc4.DateTimeResource;
    using Xbim.Ifc4.ExternalReferenceResource;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.GeometricModelResource;
    using Xbim.Ifc4.GeometryResource;
    using Xbim.Ifc4.Kernel;
    using Xbim.Ifc4.MaterialResource;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.PresentationAppearanceResource;
    using Xbim.Ifc4.PresentationOrganizationResource;
    using Xbim.Ifc4.ProductExtension;
    using Xbim.Ifc4.ProfileResource;
    using Xbim.Ifc4.PropertyResource;
    using Xbim.Ifc4.QuantityResource;
    using Xbim.Ifc4.RepresentationResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.Ifc4.SharedBldgServiceElements;
    using Xbim.Ifc4.SharedFacilitiesElements;
    using Xbim.Ifc4.TopologyResource;
    using Xbim.Ifc4.UtilityResource;

    public abstract partial class IfcPresentationStyle : PersistEntity, IIfcPresentationStyle
    {
        public IfcLabel? Name { get => Get<IfcLabel?>(0); set => Set(0, value); }
    }

    [ExpressType(3)]
    public partial class IfcSurfaceStyle : IfcPresentationStyle, IIfcSurfaceStyle, IInstantiableEntity
    {
        public IItemSet<IIfcSurfaceStyleElementSelect> Styles => GetList<IIfcSurfaceStyleElementSelect>(2);
    }

    public abstract partial class IfcPresentationItem : PersistEntity, IIfcPresentationItem
    {
    }

    [ExpressType(2)]
    public partial class IfcSurfaceStyleShading : IfcPresentationItem, IIfcSurfaceStyleShading, IInstantiableEntity
    {
        public IIfcColourRgb SurfaceColour { get => Get<IIfcColourRgb>(0); set => Set(0, value); }
        public IfcNormalisedRatioMeasure? Transparency { get => Get<IfcNormalisedRatioMeasure?>(1); set => Set(1, value); }
    }

    [ExpressType(9)]
    public partial class IfcSurfaceStyleRendering : IfcSurfaceStyleShading, IIfcSurfaceStyleRendering, IInstantiableEntity
    {
    }

    public abstract partial class IfcColourSpecification : IfcPresentationItem, IIfcColourSpecification
    {
        public IfcLabel? Name { get => Get<IfcLabel?>(0); set => Set(0, value); }
    }

    [ExpressType(4)]
    public partial class IfcColourRgb : IfcColourSpecification, IIfcColourRgb, IInstantiableEntity
    {
        public IfcNormalisedRatioMeasure Red { get => Get<IfcNormalisedRatioMeasure>(1); set => Set(1, value); }
        public IfcNormalisedRatioMeasure Green { get => Get<IfcNormalisedRatioMeasure>(2); set => Set(2, value); }
        public IfcNormalisedRatioMeasure Blue { get => Get<IfcNormalisedRatioMeasure>(3); set => Set(3, value); }
    }

}
