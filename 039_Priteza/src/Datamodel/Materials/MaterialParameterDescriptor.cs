/*
 * Describes one named material parameter: its default value, an optional minimum and maximum, a
 * category, a target and UI hints (a widget kind, a step and a set of combination values).
 * Properties can only be set inside the class. Copy builds a new descriptor that refers to the
 * same value objects. ToXml writes the name, target, category and widget as attributes and the
 * values as custom elements, and it leaves out null optional elements. FromXml reads the same
 * names and fills in defaults for anything missing. A separate constructor builds a placeholder
 * marked invalid, which the library returns for names it does not know.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials
{
  [DebuggerDisplay("{Name};{DefaultValue};{Category};")]
  public sealed partial class MaterialParameterDescriptor : IXmlSerializable
  {
    /// <summary>
    /// These names are shared by ToXml and FromXml. Renaming any of them stops existing XML from
    /// loading into the matching property.
    /// </summary>
    private const string XML_ATTRIBUTE_NAME = "Name";
    private const string XML_ATTRIBUTE_CATEGORY = "Category";
    private const string XML_ATTRIBUTE_TARGET = "Target";
    private const string XML_ELEMENT_DEFAULT_VALUE = "DefaultValue";
    private const string XML_ELEMENT_MINIMAL_VALUE = "MinimalValue";
    private const string XML_ELEMENT_MAXIMAL_VALUE = "MaximalValue";
    private const string XML_ATTRIBUTE_UI_WIDGET = "UiWidget";
    private const string XML_ELEMENT_UI_STEP = "UiStep";
    private const string XML_ELEMENT_UI_COMBINATION = "UiCombination";

    public string Name { get; private set; }
    public MaterialParameterValue DefaultValue { get; private set; }
    public MaterialParameterValue MinimumValue { get; private set; }
    public MaterialParameterValue MaximumValue { get; private set; }
    public MaterialParameterCategory Category { get; private set; }
    public MaterialParameterTarget Target { get; private set; }
    public MaterialParameterUiWidget UiWidget { get; private set; }
    public MaterialParameterValue UiStep { get; private set; }
    /// <summary>
    /// Holds the enumerable exactly as passed to the constructor. If the caller later changes that
    /// sequence, the change shows through here.
    /// </summary>
    public IEnumerable<MaterialParameterValue> UiCombination { get; private set; }

    public MaterialParameterDescriptor(
        string name,
        MaterialParameterValue defaultValue,
        MaterialParameterTarget target,
        MaterialParameterCategory category,
        MaterialParameterValue minimalValue,
        MaterialParameterValue maximalValue,
        MaterialParameterUiWidget uiWidget,
        MaterialParameterValue uiStep,
        IEnumerable<MaterialParameterValue> uiCombination)
    {
      Name = name;
      DefaultValue = defaultValue;
      Target = target;
      Category = category;

      MinimumValue = minimalValue;
      MaximumValue = maximalValue;
      UiWidget = uiWidget;
      UiStep = uiStep;
      UiCombination = uiCombination;
    }

    /// <summary>
    /// Placeholder for a name with no known descriptor. Every value is left null, and UiWidget,
    /// Target and Category keep their default enum values.
    /// </summary>
    public MaterialParameterDescriptor(string name, bool isInvalid)
    {
      Name = name;
      IsMarkedInvalid = isInvalid;
    }

    /// <summary>
    /// Shorthand with no range and no UI hints. Note the argument order: it takes category before
    /// target, while the main constructor takes target before category, and the call swaps them
    /// into place.
    /// </summary>
    public MaterialParameterDescriptor(
        string name,
        MaterialParameterValue defaultValue,
        MaterialParameterCategory category,
        MaterialParameterTarget target) : this(
        name,
        defaultValue,
        target,
        category,
        null,
        null,
        MaterialParameterUiWidget.None,
        null,
        null)
    {
    }

    /// <summary>
    /// Passes the same value references and the same UiCombination enumerable, so the copy and the
    /// original share those objects.
    /// </summary>
    public MaterialParameterDescriptor Copy()
    {
      return new MaterialParameterDescriptor(
          Name,
          DefaultValue,
          Target,
          Category,
          MinimumValue,
          MaximumValue,
          UiWidget,
          UiStep,
          UiCombination);
    }

    /// <summary>
    /// The order of elements is minimum, default, maximum, then step and combination. DefaultValue
    /// and the UiWidget attribute are always written, while the other optional values are written
    /// only when they are not null.
    /// </summary>
    public void ToXml(XmlSerializationInfo info)
    {
      info.AddStringAttribute(XML_ATTRIBUTE_NAME, Name);
      info.AddEnumerationAttribute(XML_ATTRIBUTE_TARGET, Target);
      info.AddEnumerationAttribute(XML_ATTRIBUTE_CATEGORY, Category);

      if (MinimumValue != null)
        info.AddCustomElement(XML_ELEMENT_MINIMAL_VALUE, MinimumValue);

      info.AddCustomElement(XML_ELEMENT_DEFAULT_VALUE, DefaultValue);

      if (MaximumValue != null)
        info.AddCustomElement(XML_ELEMENT_MAXIMAL_VALUE, MaximumValue);

      info.AddEnumerationAttribute(XML_ATTRIBUTE_UI_WIDGET, UiWidget);

      if (UiStep != null)
        info.AddCustomElement(XML_ELEMENT_UI_STEP, UiStep);

      // Wraps the sequence in an XmlList so the whole set is written as one custom element.
      if (UiCombination != null)
        info.AddCustomElement(XML_ELEMENT_UI_COMBINATION, new XmlList<MaterialParameterValue>(UiCombination));
    }

    /// <summary>
    /// A missing name becomes an empty string, missing target and category become Common, and a
    /// missing widget becomes None. Absent value elements come back as null. For example, an entry
    /// that has only Name and DefaultValue loads with Common, Common, None and a null range, step
    /// and combination.
    /// </summary>
    public static MaterialParameterDescriptor FromXml(XmlDeserializationInfo info)
    {
      string name = info.GetStringAttribute(XML_ATTRIBUTE_NAME, string.Empty);
      MaterialParameterTarget target = info.GetEnumerationAttribute(XML_ATTRIBUTE_TARGET, MaterialParameterTarget.Common);
      MaterialParameterCategory category = info.GetEnumerationAttribute(XML_ATTRIBUTE_CATEGORY, MaterialParameterCategory.Common);
      MaterialParameterValue defaultValue = info.GetCustomElement<MaterialParameterValue>(XML_ELEMENT_DEFAULT_VALUE, null);

      MaterialParameterValue minimalValue = info.GetCustomElement<MaterialParameterValue>(XML_ELEMENT_MINIMAL_VALUE, null);
      MaterialParameterValue maximalValue = info.GetCustomElement<MaterialParameterValue>(XML_ELEMENT_MAXIMAL_VALUE, null);
      MaterialParameterUiWidget uiWidget = info.GetEnumerationAttribute(XML_ATTRIBUTE_UI_WIDGET, MaterialParameterUiWidget.None);
      MaterialParameterValue uiStep = info.GetCustomElement<MaterialParameterValue>(XML_ELEMENT_UI_STEP, null);
      XmlList<MaterialParameterValue> uiCombination = info.GetCustomElement<XmlList<MaterialParameterValue>>(XML_ELEMENT_UI_COMBINATION, null);

      return new MaterialParameterDescriptor(
          name,
          defaultValue,
          target,
          category,
          minimalValue,
          maximalValue,
          uiWidget,
          uiStep,
          uiCombination);
    }
  }
}
