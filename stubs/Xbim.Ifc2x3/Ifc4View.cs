// Stand-in for xbim Essentials (Xbim.Ifc2x3): the IFC2x3 entities also seen through the IFC4
// interfaces (as 027_BimLibrary reads any IFC file through them). Attributes are mapped by name
// and converted between the schemas' defined types; an IFC4 attribute that IFC2x3 lacks reads as
// empty and cannot be set. Generated from the lists of both schemas' entities.
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;

namespace Xbim.Ifc2x3.Kernel
{
    public abstract partial class IfcRoot : Xbim.Ifc4.Interfaces.IIfcRoot
    {
        Xbim.Ifc4.UtilityResource.IfcGloballyUniqueId Xbim.Ifc4.Interfaces.IIfcRoot.GlobalId { get => Ifc4View.Convert<Xbim.Ifc4.UtilityResource.IfcGloballyUniqueId>(GlobalId); set => GlobalId = Ifc4View.Convert<Xbim.Ifc2x3.UtilityResource.IfcGloballyUniqueId>(value); }
        Xbim.Ifc4.Interfaces.IIfcOwnerHistory Xbim.Ifc4.Interfaces.IIfcRoot.OwnerHistory { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcOwnerHistory>(OwnerHistory); set => OwnerHistory = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcOwnerHistory>(value); }
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcRoot.Name { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        Xbim.Ifc4.MeasureResource.IfcText? Xbim.Ifc4.Interfaces.IIfcRoot.Description { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcText?>(Description); set => Description = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcText?>(value); }
    }

    public abstract partial class IfcObjectDefinition : Xbim.Ifc4.Interfaces.IIfcObjectDefinition
    {
        IEnumerable<Xbim.Ifc4.Interfaces.IIfcRelAssociates> Xbim.Ifc4.Interfaces.IIfcObjectDefinition.HasAssociations => HasAssociations.OfType<Xbim.Ifc4.Interfaces.IIfcRelAssociates>();
        IEnumerable<Xbim.Ifc4.Interfaces.IIfcRelAggregates> Xbim.Ifc4.Interfaces.IIfcObjectDefinition.Decomposes => Decomposes.OfType<Xbim.Ifc4.Interfaces.IIfcRelAggregates>();
        Xbim.Ifc4.Interfaces.IIfcMaterialSelect Xbim.Ifc4.Interfaces.IIfcObjectDefinition.Material => Material as Xbim.Ifc4.Interfaces.IIfcMaterialSelect;
    }

    public abstract partial class IfcObject : Xbim.Ifc4.Interfaces.IIfcObject
    {
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcObject.ObjectType { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(ObjectType); set => ObjectType = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        IEnumerable<Xbim.Ifc4.Interfaces.IIfcRelDefinesByProperties> Xbim.Ifc4.Interfaces.IIfcObject.IsDefinedBy => IsDefinedBy.OfType<Xbim.Ifc4.Interfaces.IIfcRelDefinesByProperties>();
    }

    public partial class IfcProject : Xbim.Ifc4.Interfaces.IIfcProject
    {
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcContext.ObjectType { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(ObjectType); set => ObjectType = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcContext.LongName { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(LongName); set => LongName = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcContext.Phase { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(Phase); set => Phase = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        IItemSet<Xbim.Ifc4.Interfaces.IIfcRepresentationContext> Xbim.Ifc4.Interfaces.IIfcContext.RepresentationContexts => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcRepresentationContext, Xbim.Ifc4.Interfaces.IIfcRepresentationContext>(RepresentationContexts);
        Xbim.Ifc4.Interfaces.IIfcUnitAssignment Xbim.Ifc4.Interfaces.IIfcContext.UnitsInContext { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcUnitAssignment>(UnitsInContext); set => UnitsInContext = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcUnitAssignment>(value); }
    }

    public abstract partial class IfcProduct : Xbim.Ifc4.Interfaces.IIfcProduct
    {
        Xbim.Ifc4.Interfaces.IIfcObjectPlacement Xbim.Ifc4.Interfaces.IIfcProduct.ObjectPlacement { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcObjectPlacement>(ObjectPlacement); set => ObjectPlacement = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcObjectPlacement>(value); }
        Xbim.Ifc4.Interfaces.IIfcProductRepresentation Xbim.Ifc4.Interfaces.IIfcProduct.Representation { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcProductRepresentation>(Representation); set => Representation = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcProductRepresentation>(value); }
    }

    public abstract partial class IfcRelationship : Xbim.Ifc4.Interfaces.IIfcRelationship
    {
    }

    public abstract partial class IfcRelDecomposes : Xbim.Ifc4.Interfaces.IIfcRelDecomposes
    {
    }

    public partial class IfcRelAggregates : Xbim.Ifc4.Interfaces.IIfcRelAggregates
    {
        Xbim.Ifc4.Interfaces.IIfcObjectDefinition Xbim.Ifc4.Interfaces.IIfcRelAggregates.RelatingObject { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcObjectDefinition>(RelatingObject); set => RelatingObject = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcObjectDefinition>(value); }
        IItemSet<Xbim.Ifc4.Interfaces.IIfcObjectDefinition> Xbim.Ifc4.Interfaces.IIfcRelAggregates.RelatedObjects => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcObjectDefinition, Xbim.Ifc4.Interfaces.IIfcObjectDefinition>(RelatedObjects);
    }

    public abstract partial class IfcRelDefines : Xbim.Ifc4.Interfaces.IIfcRelDefines
    {
    }

    public partial class IfcRelDefinesByProperties : Xbim.Ifc4.Interfaces.IIfcRelDefinesByProperties
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcObjectDefinition> Xbim.Ifc4.Interfaces.IIfcRelDefinesByProperties.RelatedObjects => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcObject, Xbim.Ifc4.Interfaces.IIfcObjectDefinition>(RelatedObjects);
        Xbim.Ifc4.Interfaces.IIfcPropertySetDefinitionSelect Xbim.Ifc4.Interfaces.IIfcRelDefinesByProperties.RelatingPropertyDefinition { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcPropertySetDefinitionSelect>(RelatingPropertyDefinition); set => RelatingPropertyDefinition = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcPropertySetDefinition>(value); }
    }

    public abstract partial class IfcRelAssociates : Xbim.Ifc4.Interfaces.IIfcRelAssociates
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcDefinitionSelect> Xbim.Ifc4.Interfaces.IIfcRelAssociates.RelatedObjects => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcRoot, Xbim.Ifc4.Interfaces.IIfcDefinitionSelect>(RelatedObjects);
    }

    public abstract partial class IfcRelConnects : Xbim.Ifc4.Interfaces.IIfcRelConnects
    {
    }

    public abstract partial class IfcPropertyDefinition : Xbim.Ifc4.Interfaces.IIfcPropertyDefinition
    {
    }

    public abstract partial class IfcPropertySetDefinition : Xbim.Ifc4.Interfaces.IIfcPropertySetDefinition
    {
    }

    public partial class IfcPropertySet : Xbim.Ifc4.Interfaces.IIfcPropertySet
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcProperty> Xbim.Ifc4.Interfaces.IIfcPropertySet.HasProperties => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcProperty, Xbim.Ifc4.Interfaces.IIfcProperty>(HasProperties);
    }

}

namespace Xbim.Ifc2x3.ProductExtension
{
    public partial class IfcElementQuantity : Xbim.Ifc4.Interfaces.IIfcElementQuantity
    {
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcElementQuantity.MethodOfMeasurement { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(MethodOfMeasurement); set => MethodOfMeasurement = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        IItemSet<Xbim.Ifc4.Interfaces.IIfcPhysicalQuantity> Xbim.Ifc4.Interfaces.IIfcElementQuantity.Quantities => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcPhysicalQuantity, Xbim.Ifc4.Interfaces.IIfcPhysicalQuantity>(Quantities);
    }

    public partial class IfcRelAssociatesMaterial : Xbim.Ifc4.Interfaces.IIfcRelAssociatesMaterial
    {
        Xbim.Ifc4.Interfaces.IIfcMaterialSelect Xbim.Ifc4.Interfaces.IIfcRelAssociatesMaterial.RelatingMaterial { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcMaterialSelect>(RelatingMaterial); set => RelatingMaterial = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcMaterialSelect>(value); }
    }

    public abstract partial class IfcElement : Xbim.Ifc4.Interfaces.IIfcElement
    {
        Xbim.Ifc4.MeasureResource.IfcIdentifier? Xbim.Ifc4.Interfaces.IIfcElement.Tag { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcIdentifier?>(Tag); set => Tag = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcIdentifier?>(value); }
        IEnumerable<Xbim.Ifc4.Interfaces.IIfcRelFillsElement> Xbim.Ifc4.Interfaces.IIfcElement.FillsVoids => FillsVoids.OfType<Xbim.Ifc4.Interfaces.IIfcRelFillsElement>();
        IEnumerable<Xbim.Ifc4.Interfaces.IIfcRelConnectsElements> Xbim.Ifc4.Interfaces.IIfcElement.ConnectedTo => ConnectedTo.OfType<Xbim.Ifc4.Interfaces.IIfcRelConnectsElements>();
        IEnumerable<Xbim.Ifc4.Interfaces.IIfcRelConnectsElements> Xbim.Ifc4.Interfaces.IIfcElement.ConnectedFrom => ConnectedFrom.OfType<Xbim.Ifc4.Interfaces.IIfcRelConnectsElements>();
    }

    public abstract partial class IfcBuildingElement : Xbim.Ifc4.Interfaces.IIfcBuildingElement
    {
    }

    public partial class IfcFurnishingElement : Xbim.Ifc4.Interfaces.IIfcFurnishingElement
    {
    }

    public partial class IfcVirtualElement : Xbim.Ifc4.Interfaces.IIfcVirtualElement
    {
    }

    public partial class IfcDistributionElement : Xbim.Ifc4.Interfaces.IIfcDistributionElement
    {
    }

    public partial class IfcDistributionFlowElement : Xbim.Ifc4.Interfaces.IIfcDistributionFlowElement
    {
    }

    public abstract partial class IfcFeatureElement : Xbim.Ifc4.Interfaces.IIfcFeatureElement
    {
    }

    public abstract partial class IfcFeatureElementSubtraction : Xbim.Ifc4.Interfaces.IIfcFeatureElementSubtraction
    {
    }

    public partial class IfcOpeningElement : Xbim.Ifc4.Interfaces.IIfcOpeningElement
    {
        Xbim.Ifc4.Interfaces.IfcOpeningElementTypeEnum? Xbim.Ifc4.Interfaces.IIfcOpeningElement.PredefinedType { get => default; set => throw Ifc4View.NotInSchema("PredefinedType"); }
    }

    public abstract partial class IfcSpatialStructureElement : Xbim.Ifc4.Interfaces.IIfcSpatialStructureElement
    {
        Xbim.Ifc4.Interfaces.IfcElementCompositionEnum? Xbim.Ifc4.Interfaces.IIfcSpatialStructureElement.CompositionType { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IfcElementCompositionEnum?>(CompositionType); set => CompositionType = Ifc4View.Convert<Xbim.Ifc2x3.ProductExtension.IfcElementCompositionEnum?>(value); }
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcSpatialElement.LongName { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(LongName); set => LongName = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        IEnumerable<Xbim.Ifc4.Interfaces.IIfcRelContainedInSpatialStructure> Xbim.Ifc4.Interfaces.IIfcSpatialElement.ContainsElements => ContainsElements.OfType<Xbim.Ifc4.Interfaces.IIfcRelContainedInSpatialStructure>();
    }

    public partial class IfcSite : Xbim.Ifc4.Interfaces.IIfcSite
    {
    }

    public partial class IfcBuilding : Xbim.Ifc4.Interfaces.IIfcBuilding
    {
    }

    public partial class IfcBuildingStorey : Xbim.Ifc4.Interfaces.IIfcBuildingStorey
    {
        Xbim.Ifc4.MeasureResource.IfcLengthMeasure? Xbim.Ifc4.Interfaces.IIfcBuildingStorey.Elevation { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLengthMeasure?>(Elevation); set => Elevation = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLengthMeasure?>(value); }
    }

    public partial class IfcSpace : Xbim.Ifc4.Interfaces.IIfcSpace
    {
        Xbim.Ifc4.MeasureResource.IfcLengthMeasure? Xbim.Ifc4.Interfaces.IIfcSpace.ElevationWithFlooring { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLengthMeasure?>(ElevationWithFlooring); set => ElevationWithFlooring = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLengthMeasure?>(value); }
    }

    public partial class IfcRelVoidsElement : Xbim.Ifc4.Interfaces.IIfcRelVoidsElement
    {
        Xbim.Ifc4.Interfaces.IIfcElement Xbim.Ifc4.Interfaces.IIfcRelVoidsElement.RelatingBuildingElement { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcElement>(RelatingBuildingElement); set => RelatingBuildingElement = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcElement>(value); }
        Xbim.Ifc4.Interfaces.IIfcFeatureElementSubtraction Xbim.Ifc4.Interfaces.IIfcRelVoidsElement.RelatedOpeningElement { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcFeatureElementSubtraction>(RelatedOpeningElement); set => RelatedOpeningElement = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcFeatureElementSubtraction>(value); }
    }

    public partial class IfcRelFillsElement : Xbim.Ifc4.Interfaces.IIfcRelFillsElement
    {
        Xbim.Ifc4.Interfaces.IIfcOpeningElement Xbim.Ifc4.Interfaces.IIfcRelFillsElement.RelatingOpeningElement { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcOpeningElement>(RelatingOpeningElement); set => RelatingOpeningElement = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcOpeningElement>(value); }
        Xbim.Ifc4.Interfaces.IIfcElement Xbim.Ifc4.Interfaces.IIfcRelFillsElement.RelatedBuildingElement { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcElement>(RelatedBuildingElement); set => RelatedBuildingElement = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcElement>(value); }
    }

    public partial class IfcRelConnectsElements : Xbim.Ifc4.Interfaces.IIfcRelConnectsElements
    {
        Xbim.Ifc4.Interfaces.IIfcElement Xbim.Ifc4.Interfaces.IIfcRelConnectsElements.RelatingElement { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcElement>(RelatingElement); set => RelatingElement = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcElement>(value); }
        Xbim.Ifc4.Interfaces.IIfcElement Xbim.Ifc4.Interfaces.IIfcRelConnectsElements.RelatedElement { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcElement>(RelatedElement); set => RelatedElement = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcElement>(value); }
    }

    public partial class IfcRelContainedInSpatialStructure : Xbim.Ifc4.Interfaces.IIfcRelContainedInSpatialStructure
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcProduct> Xbim.Ifc4.Interfaces.IIfcRelContainedInSpatialStructure.RelatedElements => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcProduct, Xbim.Ifc4.Interfaces.IIfcProduct>(RelatedElements);
        Xbim.Ifc4.Interfaces.IIfcSpatialElement Xbim.Ifc4.Interfaces.IIfcRelContainedInSpatialStructure.RelatingStructure { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcSpatialElement>(RelatingStructure); set => RelatingStructure = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcSpatialStructureElement>(value); }
    }

    public partial class IfcBuildingElementProxy : Xbim.Ifc4.Interfaces.IIfcBuildingElementProxy
    {
    }

}

namespace Xbim.Ifc2x3.SharedBldgElements
{
    public partial class IfcRelConnectsPathElements : Xbim.Ifc4.Interfaces.IIfcRelConnectsPathElements
    {
    }

    public partial class IfcWall : Xbim.Ifc4.Interfaces.IIfcWall
    {
    }

    public partial class IfcWallStandardCase : Xbim.Ifc4.Interfaces.IIfcWallStandardCase
    {
    }

    public partial class IfcDoor : Xbim.Ifc4.Interfaces.IIfcDoor
    {
        Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure? Xbim.Ifc4.Interfaces.IIfcDoor.OverallHeight { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure?>(OverallHeight); set => OverallHeight = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcPositiveLengthMeasure?>(value); }
        Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure? Xbim.Ifc4.Interfaces.IIfcDoor.OverallWidth { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure?>(OverallWidth); set => OverallWidth = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcPositiveLengthMeasure?>(value); }
        Xbim.Ifc4.Interfaces.IfcDoorTypeEnum? Xbim.Ifc4.Interfaces.IIfcDoor.PredefinedType { get => default; set => throw Ifc4View.NotInSchema("PredefinedType"); }
    }

    public partial class IfcWindow : Xbim.Ifc4.Interfaces.IIfcWindow
    {
        Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure? Xbim.Ifc4.Interfaces.IIfcWindow.OverallHeight { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure?>(OverallHeight); set => OverallHeight = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcPositiveLengthMeasure?>(value); }
        Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure? Xbim.Ifc4.Interfaces.IIfcWindow.OverallWidth { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure?>(OverallWidth); set => OverallWidth = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcPositiveLengthMeasure?>(value); }
        Xbim.Ifc4.Interfaces.IfcWindowTypeEnum? Xbim.Ifc4.Interfaces.IIfcWindow.PredefinedType { get => default; set => throw Ifc4View.NotInSchema("PredefinedType"); }
    }

    public partial class IfcSlab : Xbim.Ifc4.Interfaces.IIfcSlab
    {
    }

    public partial class IfcCovering : Xbim.Ifc4.Interfaces.IIfcCovering
    {
    }

}

namespace Xbim.Ifc2x3.SharedBldgServiceElements
{
    public partial class IfcFlowController : Xbim.Ifc4.Interfaces.IIfcFlowController
    {
    }

    public partial class IfcFlowTerminal : Xbim.Ifc4.Interfaces.IIfcFlowTerminal
    {
    }

}

namespace Xbim.Ifc2x3.UtilityResource
{
    public partial class IfcOwnerHistory : Xbim.Ifc4.Interfaces.IIfcOwnerHistory
    {
        Xbim.Ifc4.Interfaces.IIfcPersonAndOrganization Xbim.Ifc4.Interfaces.IIfcOwnerHistory.OwningUser { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcPersonAndOrganization>(OwningUser); set => OwningUser = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcPersonAndOrganization>(value); }
        Xbim.Ifc4.Interfaces.IIfcApplication Xbim.Ifc4.Interfaces.IIfcOwnerHistory.OwningApplication { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcApplication>(OwningApplication); set => OwningApplication = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcApplication>(value); }
        Xbim.Ifc4.Interfaces.IfcStateEnum? Xbim.Ifc4.Interfaces.IIfcOwnerHistory.State { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IfcStateEnum?>(State); set => State = Ifc4View.Convert<Xbim.Ifc2x3.UtilityResource.IfcStateEnum?>(value); }
        Xbim.Ifc4.Interfaces.IfcChangeActionEnum? Xbim.Ifc4.Interfaces.IIfcOwnerHistory.ChangeAction { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IfcChangeActionEnum?>(ChangeAction); set => ChangeAction = Ifc4View.Convert<Xbim.Ifc2x3.UtilityResource.IfcChangeActionEnum>(value); }
        Xbim.Ifc4.DateTimeResource.IfcTimeStamp Xbim.Ifc4.Interfaces.IIfcOwnerHistory.CreationDate { get => Ifc4View.Convert<Xbim.Ifc4.DateTimeResource.IfcTimeStamp>(CreationDate); set => CreationDate = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcTimeStamp>(value); }
    }

    public partial class IfcApplication : Xbim.Ifc4.Interfaces.IIfcApplication
    {
        Xbim.Ifc4.Interfaces.IIfcOrganization Xbim.Ifc4.Interfaces.IIfcApplication.ApplicationDeveloper { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcOrganization>(ApplicationDeveloper); set => ApplicationDeveloper = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcOrganization>(value); }
        Xbim.Ifc4.MeasureResource.IfcLabel Xbim.Ifc4.Interfaces.IIfcApplication.Version { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel>(Version); set => Version = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel>(value); }
        Xbim.Ifc4.MeasureResource.IfcLabel Xbim.Ifc4.Interfaces.IIfcApplication.ApplicationFullName { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel>(ApplicationFullName); set => ApplicationFullName = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel>(value); }
        Xbim.Ifc4.MeasureResource.IfcIdentifier Xbim.Ifc4.Interfaces.IIfcApplication.ApplicationIdentifier { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcIdentifier>(ApplicationIdentifier); set => ApplicationIdentifier = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcIdentifier>(value); }
    }

}

namespace Xbim.Ifc2x3.ActorResource
{
    public partial class IfcPerson : Xbim.Ifc4.Interfaces.IIfcPerson
    {
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcPerson.FamilyName { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(FamilyName); set => FamilyName = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcPerson.GivenName { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(GivenName); set => GivenName = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
    }

    public partial class IfcOrganization : Xbim.Ifc4.Interfaces.IIfcOrganization
    {
        Xbim.Ifc4.MeasureResource.IfcLabel Xbim.Ifc4.Interfaces.IIfcOrganization.Name { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel>(value); }
    }

    public partial class IfcPersonAndOrganization : Xbim.Ifc4.Interfaces.IIfcPersonAndOrganization
    {
        Xbim.Ifc4.Interfaces.IIfcPerson Xbim.Ifc4.Interfaces.IIfcPersonAndOrganization.ThePerson { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcPerson>(ThePerson); set => ThePerson = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcPerson>(value); }
        Xbim.Ifc4.Interfaces.IIfcOrganization Xbim.Ifc4.Interfaces.IIfcPersonAndOrganization.TheOrganization { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcOrganization>(TheOrganization); set => TheOrganization = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcOrganization>(value); }
    }

    public abstract partial class IfcAddress : Xbim.Ifc4.Interfaces.IIfcAddress
    {
    }

    public partial class IfcPostalAddress : Xbim.Ifc4.Interfaces.IIfcPostalAddress
    {
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcPostalAddress.InternalLocation { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(InternalLocation); set => InternalLocation = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        IItemSet<Xbim.Ifc4.MeasureResource.IfcLabel> Xbim.Ifc4.Interfaces.IIfcPostalAddress.AddressLines => new Ifc4View.ItemSet<Xbim.Ifc2x3.MeasureResource.IfcLabel, Xbim.Ifc4.MeasureResource.IfcLabel>(AddressLines);
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcPostalAddress.Town { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(Town); set => Town = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcPostalAddress.PostalCode { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(PostalCode); set => PostalCode = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
    }

    public partial class IfcTelecomAddress : Xbim.Ifc4.Interfaces.IIfcTelecomAddress
    {
        IItemSet<Xbim.Ifc4.MeasureResource.IfcLabel> Xbim.Ifc4.Interfaces.IIfcTelecomAddress.TelephoneNumbers => new Ifc4View.ItemSet<Xbim.Ifc2x3.MeasureResource.IfcLabel, Xbim.Ifc4.MeasureResource.IfcLabel>(TelephoneNumbers);
        IItemSet<Xbim.Ifc4.MeasureResource.IfcLabel> Xbim.Ifc4.Interfaces.IIfcTelecomAddress.ElectronicMailAddresses => new Ifc4View.ItemSet<Xbim.Ifc2x3.MeasureResource.IfcLabel, Xbim.Ifc4.MeasureResource.IfcLabel>(ElectronicMailAddresses);
    }

}

namespace Xbim.Ifc2x3.GeometryResource
{
    public abstract partial class IfcRepresentationItem : Xbim.Ifc4.Interfaces.IIfcRepresentationItem
    {
    }

    public abstract partial class IfcGeometricRepresentationItem : Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationItem
    {
    }

    public abstract partial class IfcPoint : Xbim.Ifc4.Interfaces.IIfcPoint
    {
    }

    public partial class IfcCartesianPoint : Xbim.Ifc4.Interfaces.IIfcCartesianPoint
    {
        IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure> Xbim.Ifc4.Interfaces.IIfcCartesianPoint.Coordinates => new Ifc4View.ItemSet<Xbim.Ifc2x3.MeasureResource.IfcLengthMeasure, Xbim.Ifc4.MeasureResource.IfcLengthMeasure>(Coordinates);
        double Xbim.Ifc4.Interfaces.IIfcCartesianPoint.X => X;
        double Xbim.Ifc4.Interfaces.IIfcCartesianPoint.Y => Y;
        double Xbim.Ifc4.Interfaces.IIfcCartesianPoint.Z => Z;
        void Xbim.Ifc4.Interfaces.IIfcCartesianPoint.SetXYZ(double x, double y, double z) => SetXYZ(x, y, z);
        void Xbim.Ifc4.Interfaces.IIfcCartesianPoint.SetXY(double x, double y) => SetXY(x, y);
    }

    public partial class IfcDirection : Xbim.Ifc4.Interfaces.IIfcDirection
    {
        IItemSet<Xbim.Ifc4.MeasureResource.IfcReal> Xbim.Ifc4.Interfaces.IIfcDirection.DirectionRatios => new Ifc4View.ItemSet<Xbim.Ifc2x3.MeasureResource.IfcReal, Xbim.Ifc4.MeasureResource.IfcReal>(DirectionRatios);
        double Xbim.Ifc4.Interfaces.IIfcDirection.X => X;
        double Xbim.Ifc4.Interfaces.IIfcDirection.Y => Y;
        double Xbim.Ifc4.Interfaces.IIfcDirection.Z => Z;
        void Xbim.Ifc4.Interfaces.IIfcDirection.SetXYZ(double x, double y, double z) => SetXYZ(x, y, z);
    }

    public abstract partial class IfcPlacement : Xbim.Ifc4.Interfaces.IIfcPlacement
    {
        Xbim.Ifc4.Interfaces.IIfcCartesianPoint Xbim.Ifc4.Interfaces.IIfcPlacement.Location { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcCartesianPoint>(Location); set => Location = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcCartesianPoint>(value); }
    }

    public partial class IfcAxis2Placement2D : Xbim.Ifc4.Interfaces.IIfcAxis2Placement2D
    {
        Xbim.Ifc4.Interfaces.IIfcDirection Xbim.Ifc4.Interfaces.IIfcAxis2Placement2D.RefDirection { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcDirection>(RefDirection); set => RefDirection = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcDirection>(value); }
    }

    public partial class IfcAxis2Placement3D : Xbim.Ifc4.Interfaces.IIfcAxis2Placement3D
    {
        Xbim.Ifc4.Interfaces.IIfcDirection Xbim.Ifc4.Interfaces.IIfcAxis2Placement3D.Axis { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcDirection>(Axis); set => Axis = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcDirection>(value); }
        Xbim.Ifc4.Interfaces.IIfcDirection Xbim.Ifc4.Interfaces.IIfcAxis2Placement3D.RefDirection { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcDirection>(RefDirection); set => RefDirection = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcDirection>(value); }
    }

    public abstract partial class IfcCurve : Xbim.Ifc4.Interfaces.IIfcCurve
    {
    }

    public abstract partial class IfcBoundedCurve : Xbim.Ifc4.Interfaces.IIfcBoundedCurve
    {
    }

    public partial class IfcPolyline : Xbim.Ifc4.Interfaces.IIfcPolyline
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcCartesianPoint> Xbim.Ifc4.Interfaces.IIfcPolyline.Points => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcCartesianPoint, Xbim.Ifc4.Interfaces.IIfcCartesianPoint>(Points);
    }

    public partial class IfcTrimmedCurve : Xbim.Ifc4.Interfaces.IIfcTrimmedCurve
    {
        Xbim.Ifc4.Interfaces.IIfcCurve Xbim.Ifc4.Interfaces.IIfcTrimmedCurve.BasisCurve { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcCurve>(BasisCurve); set => BasisCurve = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcCurve>(value); }
        IItemSet<Xbim.Ifc4.Interfaces.IIfcTrimmingSelect> Xbim.Ifc4.Interfaces.IIfcTrimmedCurve.Trim1 => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcTrimmingSelect, Xbim.Ifc4.Interfaces.IIfcTrimmingSelect>(Trim1);
        IItemSet<Xbim.Ifc4.Interfaces.IIfcTrimmingSelect> Xbim.Ifc4.Interfaces.IIfcTrimmedCurve.Trim2 => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcTrimmingSelect, Xbim.Ifc4.Interfaces.IIfcTrimmingSelect>(Trim2);
        Xbim.Ifc4.MeasureResource.IfcBoolean Xbim.Ifc4.Interfaces.IIfcTrimmedCurve.SenseAgreement { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcBoolean>(SenseAgreement); set => SenseAgreement = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcBoolean>(value); }
    }

    public abstract partial class IfcConic : Xbim.Ifc4.Interfaces.IIfcConic
    {
        Xbim.Ifc4.Interfaces.IIfcAxis2Placement Xbim.Ifc4.Interfaces.IIfcConic.Position { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcAxis2Placement>(Position); set => Position = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcAxis2Placement>(value); }
    }

    public partial class IfcCircle : Xbim.Ifc4.Interfaces.IIfcCircle
    {
        Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure Xbim.Ifc4.Interfaces.IIfcCircle.Radius { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure>(Radius); set => Radius = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcPositiveLengthMeasure>(value); }
    }

    public partial class IfcCompositeCurve : Xbim.Ifc4.Interfaces.IIfcCompositeCurve
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcCompositeCurveSegment> Xbim.Ifc4.Interfaces.IIfcCompositeCurve.Segments => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcCompositeCurveSegment, Xbim.Ifc4.Interfaces.IIfcCompositeCurveSegment>(Segments);
    }

    public partial class IfcCompositeCurveSegment : Xbim.Ifc4.Interfaces.IIfcCompositeCurveSegment
    {
        Xbim.Ifc4.MeasureResource.IfcBoolean Xbim.Ifc4.Interfaces.IIfcCompositeCurveSegment.SameSense { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcBoolean>(SameSense); set => SameSense = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcBoolean>(value); }
        Xbim.Ifc4.Interfaces.IIfcCurve Xbim.Ifc4.Interfaces.IIfcCompositeCurveSegment.ParentCurve { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcCurve>(ParentCurve); set => ParentCurve = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcCurve>(value); }
    }

}

namespace Xbim.Ifc2x3.GeometricConstraintResource
{
    public abstract partial class IfcObjectPlacement : Xbim.Ifc4.Interfaces.IIfcObjectPlacement
    {
    }

    public partial class IfcLocalPlacement : Xbim.Ifc4.Interfaces.IIfcLocalPlacement
    {
        Xbim.Ifc4.Interfaces.IIfcObjectPlacement Xbim.Ifc4.Interfaces.IIfcLocalPlacement.PlacementRelTo { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcObjectPlacement>(PlacementRelTo); set => PlacementRelTo = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcObjectPlacement>(value); }
        Xbim.Ifc4.Interfaces.IIfcAxis2Placement Xbim.Ifc4.Interfaces.IIfcLocalPlacement.RelativePlacement { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcAxis2Placement>(RelativePlacement); set => RelativePlacement = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcAxis2Placement>(value); }
    }

}

namespace Xbim.Ifc2x3.RepresentationResource
{
    public abstract partial class IfcRepresentationContext : Xbim.Ifc4.Interfaces.IIfcRepresentationContext
    {
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcRepresentationContext.ContextIdentifier { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(ContextIdentifier); set => ContextIdentifier = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcRepresentationContext.ContextType { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(ContextType); set => ContextType = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        IEnumerable<Xbim.Ifc4.Interfaces.IIfcRepresentation> Xbim.Ifc4.Interfaces.IIfcRepresentationContext.RepresentationsInContext => RepresentationsInContext.OfType<Xbim.Ifc4.Interfaces.IIfcRepresentation>();
    }

    public partial class IfcGeometricRepresentationContext : Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationContext
    {
        Xbim.Ifc4.MeasureResource.IfcDimensionCount Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationContext.CoordinateSpaceDimension { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcDimensionCount>(CoordinateSpaceDimension); set => CoordinateSpaceDimension = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcDimensionCount>(value); }
        Xbim.Ifc4.MeasureResource.IfcReal? Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationContext.Precision { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcReal?>(Precision); set => Precision = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcReal?>(value); }
        Xbim.Ifc4.Interfaces.IIfcAxis2Placement Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationContext.WorldCoordinateSystem { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcAxis2Placement>(WorldCoordinateSystem); set => WorldCoordinateSystem = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcAxis2Placement>(value); }
        Xbim.Ifc4.Interfaces.IIfcDirection Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationContext.TrueNorth { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcDirection>(TrueNorth); set => TrueNorth = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcDirection>(value); }
        IEnumerable<Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationSubContext> Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationContext.HasSubContexts => HasSubContexts.OfType<Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationSubContext>();
    }

    public partial class IfcGeometricRepresentationSubContext : Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationSubContext
    {
        Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationContext Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationSubContext.ParentContext { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationContext>(ParentContext); set => ParentContext = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcGeometricRepresentationContext>(value); }
        Xbim.Ifc4.Interfaces.IfcGeometricProjectionEnum Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationSubContext.TargetView { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IfcGeometricProjectionEnum>(TargetView); set => TargetView = Ifc4View.Convert<Xbim.Ifc2x3.RepresentationResource.IfcGeometricProjectionEnum>(value); }
    }

    public abstract partial class IfcRepresentation : Xbim.Ifc4.Interfaces.IIfcRepresentation
    {
        Xbim.Ifc4.Interfaces.IIfcRepresentationContext Xbim.Ifc4.Interfaces.IIfcRepresentation.ContextOfItems { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcRepresentationContext>(ContextOfItems); set => ContextOfItems = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcRepresentationContext>(value); }
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcRepresentation.RepresentationIdentifier { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(RepresentationIdentifier); set => RepresentationIdentifier = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcRepresentation.RepresentationType { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(RepresentationType); set => RepresentationType = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        IItemSet<Xbim.Ifc4.Interfaces.IIfcRepresentationItem> Xbim.Ifc4.Interfaces.IIfcRepresentation.Items => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcRepresentationItem, Xbim.Ifc4.Interfaces.IIfcRepresentationItem>(Items);
    }

    public abstract partial class IfcShapeModel : Xbim.Ifc4.Interfaces.IIfcShapeModel
    {
    }

    public partial class IfcShapeRepresentation : Xbim.Ifc4.Interfaces.IIfcShapeRepresentation
    {
    }

    public abstract partial class IfcProductRepresentation : Xbim.Ifc4.Interfaces.IIfcProductRepresentation
    {
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcProductRepresentation.Name { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        Xbim.Ifc4.MeasureResource.IfcText? Xbim.Ifc4.Interfaces.IIfcProductRepresentation.Description { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcText?>(Description); set => Description = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcText?>(value); }
        IItemSet<Xbim.Ifc4.Interfaces.IIfcRepresentation> Xbim.Ifc4.Interfaces.IIfcProductRepresentation.Representations => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcRepresentation, Xbim.Ifc4.Interfaces.IIfcRepresentation>(Representations);
    }

    public partial class IfcProductDefinitionShape : Xbim.Ifc4.Interfaces.IIfcProductDefinitionShape
    {
    }

}

namespace Xbim.Ifc2x3.ProfileResource
{
    public abstract partial class IfcProfileDef : Xbim.Ifc4.Interfaces.IIfcProfileDef
    {
        Xbim.Ifc4.Interfaces.IfcProfileTypeEnum Xbim.Ifc4.Interfaces.IIfcProfileDef.ProfileType { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IfcProfileTypeEnum>(ProfileType); set => ProfileType = Ifc4View.Convert<Xbim.Ifc2x3.ProfileResource.IfcProfileTypeEnum>(value); }
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcProfileDef.ProfileName { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(ProfileName); set => ProfileName = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
    }

    public abstract partial class IfcParameterizedProfileDef : Xbim.Ifc4.Interfaces.IIfcParameterizedProfileDef
    {
        Xbim.Ifc4.Interfaces.IIfcAxis2Placement2D Xbim.Ifc4.Interfaces.IIfcParameterizedProfileDef.Position { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcAxis2Placement2D>(Position); set => Position = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcAxis2Placement2D>(value); }
    }

    public partial class IfcRectangleProfileDef : Xbim.Ifc4.Interfaces.IIfcRectangleProfileDef
    {
        Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure Xbim.Ifc4.Interfaces.IIfcRectangleProfileDef.XDim { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure>(XDim); set => XDim = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcPositiveLengthMeasure>(value); }
        Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure Xbim.Ifc4.Interfaces.IIfcRectangleProfileDef.YDim { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure>(YDim); set => YDim = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcPositiveLengthMeasure>(value); }
    }

    public partial class IfcArbitraryClosedProfileDef : Xbim.Ifc4.Interfaces.IIfcArbitraryClosedProfileDef
    {
        Xbim.Ifc4.Interfaces.IIfcCurve Xbim.Ifc4.Interfaces.IIfcArbitraryClosedProfileDef.OuterCurve { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcCurve>(OuterCurve); set => OuterCurve = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcCurve>(value); }
    }

}

namespace Xbim.Ifc2x3.GeometricModelResource
{
    public abstract partial class IfcSolidModel : Xbim.Ifc4.Interfaces.IIfcSolidModel
    {
    }

    public abstract partial class IfcSweptAreaSolid : Xbim.Ifc4.Interfaces.IIfcSweptAreaSolid
    {
        Xbim.Ifc4.Interfaces.IIfcProfileDef Xbim.Ifc4.Interfaces.IIfcSweptAreaSolid.SweptArea { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcProfileDef>(SweptArea); set => SweptArea = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcProfileDef>(value); }
        Xbim.Ifc4.Interfaces.IIfcAxis2Placement3D Xbim.Ifc4.Interfaces.IIfcSweptAreaSolid.Position { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcAxis2Placement3D>(Position); set => Position = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcAxis2Placement3D>(value); }
    }

    public partial class IfcExtrudedAreaSolid : Xbim.Ifc4.Interfaces.IIfcExtrudedAreaSolid
    {
        Xbim.Ifc4.Interfaces.IIfcDirection Xbim.Ifc4.Interfaces.IIfcExtrudedAreaSolid.ExtrudedDirection { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcDirection>(ExtrudedDirection); set => ExtrudedDirection = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcDirection>(value); }
        Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure Xbim.Ifc4.Interfaces.IIfcExtrudedAreaSolid.Depth { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure>(Depth); set => Depth = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcPositiveLengthMeasure>(value); }
    }

    public abstract partial class IfcManifoldSolidBrep : Xbim.Ifc4.Interfaces.IIfcManifoldSolidBrep
    {
        Xbim.Ifc4.Interfaces.IIfcClosedShell Xbim.Ifc4.Interfaces.IIfcManifoldSolidBrep.Outer { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcClosedShell>(Outer); set => Outer = Ifc4View.Convert<Xbim.Ifc2x3.TopologyResource.IfcClosedShell>(value); }
    }

    public partial class IfcFacetedBrep : Xbim.Ifc4.Interfaces.IIfcFacetedBrep
    {
    }

    public partial class IfcBooleanResult : Xbim.Ifc4.Interfaces.IIfcBooleanResult
    {
        Xbim.Ifc4.Interfaces.IfcBooleanOperator Xbim.Ifc4.Interfaces.IIfcBooleanResult.Operator { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IfcBooleanOperator>(Operator); set => Operator = Ifc4View.Convert<Xbim.Ifc2x3.GeometricModelResource.IfcBooleanOperator>(value); }
        Xbim.Ifc4.Interfaces.IIfcBooleanOperand Xbim.Ifc4.Interfaces.IIfcBooleanResult.FirstOperand { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcBooleanOperand>(FirstOperand); set => FirstOperand = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcBooleanOperand>(value); }
        Xbim.Ifc4.Interfaces.IIfcBooleanOperand Xbim.Ifc4.Interfaces.IIfcBooleanResult.SecondOperand { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcBooleanOperand>(SecondOperand); set => SecondOperand = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcBooleanOperand>(value); }
    }

    public partial class IfcBooleanClippingResult : Xbim.Ifc4.Interfaces.IIfcBooleanClippingResult
    {
    }

    public partial class IfcHalfSpaceSolid : Xbim.Ifc4.Interfaces.IIfcHalfSpaceSolid
    {
    }

    public partial class IfcPolygonalBoundedHalfSpace : Xbim.Ifc4.Interfaces.IIfcPolygonalBoundedHalfSpace
    {
        Xbim.Ifc4.Interfaces.IIfcAxis2Placement3D Xbim.Ifc4.Interfaces.IIfcPolygonalBoundedHalfSpace.Position { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcAxis2Placement3D>(Position); set => Position = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcAxis2Placement3D>(value); }
        Xbim.Ifc4.Interfaces.IIfcBoundedCurve Xbim.Ifc4.Interfaces.IIfcPolygonalBoundedHalfSpace.PolygonalBoundary { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcBoundedCurve>(PolygonalBoundary); set => PolygonalBoundary = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcBoundedCurve>(value); }
    }

}

namespace Xbim.Ifc2x3.TopologyResource
{
    public abstract partial class IfcTopologicalRepresentationItem : Xbim.Ifc4.Interfaces.IIfcTopologicalRepresentationItem
    {
    }

    public abstract partial class IfcLoop : Xbim.Ifc4.Interfaces.IIfcLoop
    {
    }

    public partial class IfcPolyLoop : Xbim.Ifc4.Interfaces.IIfcPolyLoop
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcCartesianPoint> Xbim.Ifc4.Interfaces.IIfcPolyLoop.Polygon => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcCartesianPoint, Xbim.Ifc4.Interfaces.IIfcCartesianPoint>(Polygon);
    }

    public partial class IfcFaceBound : Xbim.Ifc4.Interfaces.IIfcFaceBound
    {
        Xbim.Ifc4.Interfaces.IIfcLoop Xbim.Ifc4.Interfaces.IIfcFaceBound.Bound { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcLoop>(Bound); set => Bound = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcLoop>(value); }
        Xbim.Ifc4.MeasureResource.IfcBoolean Xbim.Ifc4.Interfaces.IIfcFaceBound.Orientation { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcBoolean>(Orientation); set => Orientation = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcBoolean>(value); }
    }

    public partial class IfcFaceOuterBound : Xbim.Ifc4.Interfaces.IIfcFaceOuterBound
    {
    }

    public partial class IfcFace : Xbim.Ifc4.Interfaces.IIfcFace
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcFaceBound> Xbim.Ifc4.Interfaces.IIfcFace.Bounds => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcFaceBound, Xbim.Ifc4.Interfaces.IIfcFaceBound>(Bounds);
    }

    public abstract partial class IfcConnectedFaceSet : Xbim.Ifc4.Interfaces.IIfcConnectedFaceSet
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcFace> Xbim.Ifc4.Interfaces.IIfcConnectedFaceSet.CfsFaces => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcFace, Xbim.Ifc4.Interfaces.IIfcFace>(CfsFaces);
    }

    public partial class IfcClosedShell : Xbim.Ifc4.Interfaces.IIfcClosedShell
    {
    }

}

namespace Xbim.Ifc2x3.MaterialResource
{
    public partial class IfcMaterial : Xbim.Ifc4.Interfaces.IIfcMaterial
    {
        Xbim.Ifc4.MeasureResource.IfcLabel Xbim.Ifc4.Interfaces.IIfcMaterial.Name { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel>(value); }
    }

    public partial class IfcMaterialLayer : Xbim.Ifc4.Interfaces.IIfcMaterialLayer
    {
        Xbim.Ifc4.Interfaces.IIfcMaterial Xbim.Ifc4.Interfaces.IIfcMaterialLayer.Material { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcMaterial>(Material); set => Material = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcMaterial>(value); }
        Xbim.Ifc4.MeasureResource.IfcNonNegativeLengthMeasure Xbim.Ifc4.Interfaces.IIfcMaterialLayer.LayerThickness { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcNonNegativeLengthMeasure>(LayerThickness); set => LayerThickness = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcPositiveLengthMeasure>(value); }
    }

    public partial class IfcMaterialLayerSet : Xbim.Ifc4.Interfaces.IIfcMaterialLayerSet
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcMaterialLayer> Xbim.Ifc4.Interfaces.IIfcMaterialLayerSet.MaterialLayers => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcMaterialLayer, Xbim.Ifc4.Interfaces.IIfcMaterialLayer>(MaterialLayers);
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcMaterialLayerSet.LayerSetName { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(LayerSetName); set => LayerSetName = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
    }

    public partial class IfcMaterialLayerSetUsage : Xbim.Ifc4.Interfaces.IIfcMaterialLayerSetUsage
    {
        Xbim.Ifc4.Interfaces.IIfcMaterialLayerSet Xbim.Ifc4.Interfaces.IIfcMaterialLayerSetUsage.ForLayerSet { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcMaterialLayerSet>(ForLayerSet); set => ForLayerSet = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcMaterialLayerSet>(value); }
        Xbim.Ifc4.Interfaces.IfcLayerSetDirectionEnum Xbim.Ifc4.Interfaces.IIfcMaterialLayerSetUsage.LayerSetDirection { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IfcLayerSetDirectionEnum>(LayerSetDirection); set => LayerSetDirection = Ifc4View.Convert<Xbim.Ifc2x3.MaterialResource.IfcLayerSetDirectionEnum>(value); }
        Xbim.Ifc4.Interfaces.IfcDirectionSenseEnum Xbim.Ifc4.Interfaces.IIfcMaterialLayerSetUsage.DirectionSense { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IfcDirectionSenseEnum>(DirectionSense); set => DirectionSense = Ifc4View.Convert<Xbim.Ifc2x3.MaterialResource.IfcDirectionSenseEnum>(value); }
        Xbim.Ifc4.MeasureResource.IfcLengthMeasure Xbim.Ifc4.Interfaces.IIfcMaterialLayerSetUsage.OffsetFromReferenceLine { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>(OffsetFromReferenceLine); set => OffsetFromReferenceLine = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLengthMeasure>(value); }
    }

    public partial class IfcMaterialList : Xbim.Ifc4.Interfaces.IIfcMaterialList
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcMaterial> Xbim.Ifc4.Interfaces.IIfcMaterialList.Materials => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcMaterial, Xbim.Ifc4.Interfaces.IIfcMaterial>(Materials);
    }

}

namespace Xbim.Ifc2x3.PresentationOrganizationResource
{
    public partial class IfcPresentationLayerAssignment : Xbim.Ifc4.Interfaces.IIfcPresentationLayerAssignment
    {
        Xbim.Ifc4.MeasureResource.IfcLabel Xbim.Ifc4.Interfaces.IIfcPresentationLayerAssignment.Name { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel>(value); }
        IItemSet<Xbim.Ifc4.Interfaces.IIfcLayeredItem> Xbim.Ifc4.Interfaces.IIfcPresentationLayerAssignment.AssignedItems => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcLayeredItem, Xbim.Ifc4.Interfaces.IIfcLayeredItem>(AssignedItems);
    }

}

namespace Xbim.Ifc2x3.MeasureResource
{
    public abstract partial class IfcNamedUnit : Xbim.Ifc4.Interfaces.IIfcNamedUnit
    {
        Xbim.Ifc4.Interfaces.IIfcDimensionalExponents Xbim.Ifc4.Interfaces.IIfcNamedUnit.Dimensions { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcDimensionalExponents>(Dimensions); set => Dimensions = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcDimensionalExponents>(value); }
        Xbim.Ifc4.Interfaces.IfcUnitEnum Xbim.Ifc4.Interfaces.IIfcNamedUnit.UnitType { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IfcUnitEnum>(UnitType); set => UnitType = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcUnitEnum>(value); }
    }

    public partial class IfcSIUnit : Xbim.Ifc4.Interfaces.IIfcSIUnit
    {
        Xbim.Ifc4.Interfaces.IfcSIPrefix? Xbim.Ifc4.Interfaces.IIfcSIUnit.Prefix { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IfcSIPrefix?>(Prefix); set => Prefix = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcSIPrefix?>(value); }
        Xbim.Ifc4.Interfaces.IfcSIUnitName Xbim.Ifc4.Interfaces.IIfcSIUnit.Name { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IfcSIUnitName>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcSIUnitName>(value); }
        string Xbim.Ifc4.Interfaces.IIfcSIUnit.Symbol => Symbol;
    }

    public partial class IfcContextDependentUnit : Xbim.Ifc4.Interfaces.IIfcContextDependentUnit
    {
        Xbim.Ifc4.MeasureResource.IfcLabel Xbim.Ifc4.Interfaces.IIfcContextDependentUnit.Name { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel>(value); }
    }

    public partial class IfcConversionBasedUnit : Xbim.Ifc4.Interfaces.IIfcConversionBasedUnit
    {
        Xbim.Ifc4.MeasureResource.IfcLabel Xbim.Ifc4.Interfaces.IIfcConversionBasedUnit.Name { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel>(value); }
        Xbim.Ifc4.Interfaces.IIfcMeasureWithUnit Xbim.Ifc4.Interfaces.IIfcConversionBasedUnit.ConversionFactor { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcMeasureWithUnit>(ConversionFactor); set => ConversionFactor = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcMeasureWithUnit>(value); }
    }

    public partial class IfcUnitAssignment : Xbim.Ifc4.Interfaces.IIfcUnitAssignment
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcUnit> Xbim.Ifc4.Interfaces.IIfcUnitAssignment.Units => new Ifc4View.ItemSet<Xbim.Ifc2x3.MeasureResource.IfcUnit, Xbim.Ifc4.Interfaces.IIfcUnit>(Units);
    }

    public partial class IfcDimensionalExponents : Xbim.Ifc4.Interfaces.IIfcDimensionalExponents
    {
        long Xbim.Ifc4.Interfaces.IIfcDimensionalExponents.LengthExponent { get => Ifc4View.Convert<long>(LengthExponent); set => LengthExponent = Ifc4View.Convert<long>(value); }
        long Xbim.Ifc4.Interfaces.IIfcDimensionalExponents.MassExponent { get => Ifc4View.Convert<long>(MassExponent); set => MassExponent = Ifc4View.Convert<long>(value); }
        long Xbim.Ifc4.Interfaces.IIfcDimensionalExponents.TimeExponent { get => Ifc4View.Convert<long>(TimeExponent); set => TimeExponent = Ifc4View.Convert<long>(value); }
        long Xbim.Ifc4.Interfaces.IIfcDimensionalExponents.ElectricCurrentExponent { get => Ifc4View.Convert<long>(ElectricCurrentExponent); set => ElectricCurrentExponent = Ifc4View.Convert<long>(value); }
        long Xbim.Ifc4.Interfaces.IIfcDimensionalExponents.ThermodynamicTemperatureExponent { get => Ifc4View.Convert<long>(ThermodynamicTemperatureExponent); set => ThermodynamicTemperatureExponent = Ifc4View.Convert<long>(value); }
        long Xbim.Ifc4.Interfaces.IIfcDimensionalExponents.AmountOfSubstanceExponent { get => Ifc4View.Convert<long>(AmountOfSubstanceExponent); set => AmountOfSubstanceExponent = Ifc4View.Convert<long>(value); }
        long Xbim.Ifc4.Interfaces.IIfcDimensionalExponents.LuminousIntensityExponent { get => Ifc4View.Convert<long>(LuminousIntensityExponent); set => LuminousIntensityExponent = Ifc4View.Convert<long>(value); }
    }

    public partial class IfcMeasureWithUnit : Xbim.Ifc4.Interfaces.IIfcMeasureWithUnit
    {
        Xbim.Ifc4.Interfaces.IIfcValue Xbim.Ifc4.Interfaces.IIfcMeasureWithUnit.ValueComponent { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcValue>(ValueComponent); set => ValueComponent = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcValue>(value); }
        Xbim.Ifc4.Interfaces.IIfcUnit Xbim.Ifc4.Interfaces.IIfcMeasureWithUnit.UnitComponent { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcUnit>(UnitComponent); set => UnitComponent = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcUnit>(value); }
    }

}

namespace Xbim.Ifc2x3.PropertyResource
{
    public abstract partial class IfcProperty : Xbim.Ifc4.Interfaces.IIfcProperty
    {
        Xbim.Ifc4.MeasureResource.IfcIdentifier Xbim.Ifc4.Interfaces.IIfcProperty.Name { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcIdentifier>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcIdentifier>(value); }
        Xbim.Ifc4.MeasureResource.IfcText? Xbim.Ifc4.Interfaces.IIfcProperty.Description { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcText?>(Description); set => Description = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcText?>(value); }
    }

    public abstract partial class IfcSimpleProperty : Xbim.Ifc4.Interfaces.IIfcSimpleProperty
    {
    }

    public partial class IfcPropertySingleValue : Xbim.Ifc4.Interfaces.IIfcPropertySingleValue
    {
        Xbim.Ifc4.Interfaces.IIfcValue Xbim.Ifc4.Interfaces.IIfcPropertySingleValue.NominalValue { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcValue>(NominalValue); set => NominalValue = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcValue>(value); }
        Xbim.Ifc4.Interfaces.IIfcUnit Xbim.Ifc4.Interfaces.IIfcPropertySingleValue.Unit { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcUnit>(Unit); set => Unit = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcUnit>(value); }
    }

    public partial class IfcPropertyBoundedValue : Xbim.Ifc4.Interfaces.IIfcPropertyBoundedValue
    {
        Xbim.Ifc4.Interfaces.IIfcValue Xbim.Ifc4.Interfaces.IIfcPropertyBoundedValue.UpperBoundValue { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcValue>(UpperBoundValue); set => UpperBoundValue = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcValue>(value); }
        Xbim.Ifc4.Interfaces.IIfcValue Xbim.Ifc4.Interfaces.IIfcPropertyBoundedValue.LowerBoundValue { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcValue>(LowerBoundValue); set => LowerBoundValue = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcValue>(value); }
        Xbim.Ifc4.Interfaces.IIfcUnit Xbim.Ifc4.Interfaces.IIfcPropertyBoundedValue.Unit { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcUnit>(Unit); set => Unit = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcUnit>(value); }
    }

    public partial class IfcPropertyTableValue : Xbim.Ifc4.Interfaces.IIfcPropertyTableValue
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcValue> Xbim.Ifc4.Interfaces.IIfcPropertyTableValue.DefiningValues => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcValue, Xbim.Ifc4.Interfaces.IIfcValue>(DefiningValues);
        IItemSet<Xbim.Ifc4.Interfaces.IIfcValue> Xbim.Ifc4.Interfaces.IIfcPropertyTableValue.DefinedValues => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcValue, Xbim.Ifc4.Interfaces.IIfcValue>(DefinedValues);
        Xbim.Ifc4.Interfaces.IIfcUnit Xbim.Ifc4.Interfaces.IIfcPropertyTableValue.DefinedUnit { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcUnit>(DefinedUnit); set => DefinedUnit = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcUnit>(value); }
    }

    public partial class IfcPropertyListValue : Xbim.Ifc4.Interfaces.IIfcPropertyListValue
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcValue> Xbim.Ifc4.Interfaces.IIfcPropertyListValue.ListValues => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcValue, Xbim.Ifc4.Interfaces.IIfcValue>(ListValues);
    }

    public partial class IfcPropertyReferenceValue : Xbim.Ifc4.Interfaces.IIfcPropertyReferenceValue
    {
        Xbim.Ifc4.Interfaces.IIfcObjectReferenceSelect Xbim.Ifc4.Interfaces.IIfcPropertyReferenceValue.PropertyReference { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcObjectReferenceSelect>(PropertyReference); set => PropertyReference = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcObjectReferenceSelect>(value); }
    }

}

namespace Xbim.Ifc2x3.QuantityResource
{
    public abstract partial class IfcPhysicalQuantity : Xbim.Ifc4.Interfaces.IIfcPhysicalQuantity
    {
        Xbim.Ifc4.MeasureResource.IfcLabel Xbim.Ifc4.Interfaces.IIfcPhysicalQuantity.Name { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel>(value); }
        Xbim.Ifc4.MeasureResource.IfcText? Xbim.Ifc4.Interfaces.IIfcPhysicalQuantity.Description { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcText?>(Description); set => Description = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcText?>(value); }
    }

    public abstract partial class IfcPhysicalSimpleQuantity : Xbim.Ifc4.Interfaces.IIfcPhysicalSimpleQuantity
    {
        Xbim.Ifc4.Interfaces.IIfcNamedUnit Xbim.Ifc4.Interfaces.IIfcPhysicalSimpleQuantity.Unit { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcNamedUnit>(Unit); set => Unit = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcNamedUnit>(value); }
    }

    public partial class IfcQuantityLength : Xbim.Ifc4.Interfaces.IIfcQuantityLength
    {
        Xbim.Ifc4.MeasureResource.IfcLengthMeasure Xbim.Ifc4.Interfaces.IIfcQuantityLength.LengthValue { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>(LengthValue); set => LengthValue = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLengthMeasure>(value); }
    }

    public partial class IfcQuantityArea : Xbim.Ifc4.Interfaces.IIfcQuantityArea
    {
        Xbim.Ifc4.MeasureResource.IfcAreaMeasure Xbim.Ifc4.Interfaces.IIfcQuantityArea.AreaValue { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcAreaMeasure>(AreaValue); set => AreaValue = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcAreaMeasure>(value); }
    }

    public partial class IfcQuantityCount : Xbim.Ifc4.Interfaces.IIfcQuantityCount
    {
        Xbim.Ifc4.MeasureResource.IfcCountMeasure Xbim.Ifc4.Interfaces.IIfcQuantityCount.CountValue { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcCountMeasure>(CountValue); set => CountValue = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcCountMeasure>(value); }
    }

}

namespace Xbim.Ifc2x3.ExternalReferenceResource
{
    public abstract partial class IfcExternalReference : Xbim.Ifc4.Interfaces.IIfcExternalReference
    {
        Xbim.Ifc4.ExternalReferenceResource.IfcURIReference? Xbim.Ifc4.Interfaces.IIfcExternalReference.Location { get => Ifc4View.Convert<Xbim.Ifc4.ExternalReferenceResource.IfcURIReference?>(Location); set => Location = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcExternalReference.Name { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
    }

    public partial class IfcDocumentReference : Xbim.Ifc4.Interfaces.IIfcDocumentReference
    {
    }

}

namespace Xbim.Ifc2x3.TimeSeriesResource
{
    public abstract partial class IfcTimeSeries : Xbim.Ifc4.Interfaces.IIfcTimeSeries
    {
        Xbim.Ifc4.MeasureResource.IfcLabel Xbim.Ifc4.Interfaces.IIfcTimeSeries.Name { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel>(value); }
        Xbim.Ifc4.MeasureResource.IfcText? Xbim.Ifc4.Interfaces.IIfcTimeSeries.Description { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcText?>(Description); set => Description = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcText?>(value); }
        Xbim.Ifc4.DateTimeResource.IfcDateTime Xbim.Ifc4.Interfaces.IIfcTimeSeries.StartTime { get => default; set => throw Ifc4View.NotInSchema("StartTime"); }
        Xbim.Ifc4.DateTimeResource.IfcDateTime Xbim.Ifc4.Interfaces.IIfcTimeSeries.EndTime { get => default; set => throw Ifc4View.NotInSchema("EndTime"); }
        Xbim.Ifc4.Interfaces.IfcTimeSeriesDataTypeEnum Xbim.Ifc4.Interfaces.IIfcTimeSeries.TimeSeriesDataType { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IfcTimeSeriesDataTypeEnum>(TimeSeriesDataType); set => TimeSeriesDataType = Ifc4View.Convert<Xbim.Ifc2x3.TimeSeriesResource.IfcTimeSeriesDataTypeEnum>(value); }
        Xbim.Ifc4.Interfaces.IfcDataOriginEnum Xbim.Ifc4.Interfaces.IIfcTimeSeries.DataOrigin { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IfcDataOriginEnum>(DataOrigin); set => DataOrigin = Ifc4View.Convert<Xbim.Ifc2x3.TimeSeriesResource.IfcDataOriginEnum>(value); }
    }

    public partial class IfcRegularTimeSeries : Xbim.Ifc4.Interfaces.IIfcRegularTimeSeries
    {
        Xbim.Ifc4.MeasureResource.IfcTimeMeasure Xbim.Ifc4.Interfaces.IIfcRegularTimeSeries.TimeStep { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcTimeMeasure>(TimeStep); set => TimeStep = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcTimeMeasure>(value); }
    }

}

namespace Xbim.Ifc2x3.PresentationAppearanceResource
{
    public abstract partial class IfcPresentationStyle : Xbim.Ifc4.Interfaces.IIfcPresentationStyle
    {
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcPresentationStyle.Name { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
    }

    public partial class IfcSurfaceStyle : Xbim.Ifc4.Interfaces.IIfcSurfaceStyle
    {
        IItemSet<Xbim.Ifc4.Interfaces.IIfcSurfaceStyleElementSelect> Xbim.Ifc4.Interfaces.IIfcSurfaceStyle.Styles => new Ifc4View.ItemSet<Xbim.Ifc2x3.Interfaces.IIfcSurfaceStyleElementSelect, Xbim.Ifc4.Interfaces.IIfcSurfaceStyleElementSelect>(Styles);
    }

    public partial class IfcSurfaceStyleShading : Xbim.Ifc4.Interfaces.IIfcSurfaceStyleShading
    {
        Xbim.Ifc4.Interfaces.IIfcColourRgb Xbim.Ifc4.Interfaces.IIfcSurfaceStyleShading.SurfaceColour { get => Ifc4View.Convert<Xbim.Ifc4.Interfaces.IIfcColourRgb>(SurfaceColour); set => SurfaceColour = Ifc4View.Convert<Xbim.Ifc2x3.Interfaces.IIfcColourRgb>(value); }
        Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure? Xbim.Ifc4.Interfaces.IIfcSurfaceStyleShading.Transparency { get => default; set => throw Ifc4View.NotInSchema("Transparency"); }
    }

    public partial class IfcSurfaceStyleRendering : Xbim.Ifc4.Interfaces.IIfcSurfaceStyleRendering
    {
    }

}

namespace Xbim.Ifc2x3.PresentationResource
{
    public abstract partial class IfcColourSpecification : Xbim.Ifc4.Interfaces.IIfcColourSpecification
    {
        Xbim.Ifc4.MeasureResource.IfcLabel? Xbim.Ifc4.Interfaces.IIfcColourSpecification.Name { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcLabel?>(Name); set => Name = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcLabel?>(value); }
    }

    public partial class IfcColourRgb : Xbim.Ifc4.Interfaces.IIfcColourRgb
    {
        Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure Xbim.Ifc4.Interfaces.IIfcColourRgb.Red { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure>(Red); set => Red = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcNormalisedRatioMeasure>(value); }
        Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure Xbim.Ifc4.Interfaces.IIfcColourRgb.Green { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure>(Green); set => Green = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcNormalisedRatioMeasure>(value); }
        Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure Xbim.Ifc4.Interfaces.IIfcColourRgb.Blue { get => Ifc4View.Convert<Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure>(Blue); set => Blue = Ifc4View.Convert<Xbim.Ifc2x3.MeasureResource.IfcNormalisedRatioMeasure>(value); }
    }

}
