/*
 * Declares attribute classes that only carry metadata: each stores its constructor arguments in
 * properties with private setters and has no other behavior apart from the equality check in
 * RequiredAttribute. Overloaded constructors chain into a fuller one and fill skipped arguments
 * with defaults. ApplicabilityAttribute may target every kind of element, so it also marks
 * constructors and properties of the other attributes and of itself. Several classes are pure
 * markers whose presence is the whole message.
 */
using System;

namespace Flags {

	/// <summary>
	/// Marks an element as required or not.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class RequiredAttribute : Attribute {

		/// <summary>
		/// A bare [Required] chains to the bool overload with true, so Required reads true unless
		/// false is passed explicitly.
		/// </summary>
		public RequiredAttribute() : this(true) {
		}

		public RequiredAttribute(bool required) {
			Required = required;
		}

		[Applicability]
		public bool Required {
			get;
			private set;
		}

		/// <summary>
		/// Two instances compare equal whenever their Required flags match, even if they are
		/// different objects; any other type, or null, gives false.
		/// </summary>
		public override bool Equals(object obj) {
			RequiredAttribute other = obj as RequiredAttribute;
			return other != null && other.Required == Required;
		}

		/// <summary>
		/// Hashing is left to the base Attribute implementation, while equality above looks only at
		/// Required.
		/// </summary>
		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	/// <summary>
	/// Marks a method that takes a format string parameter.
	/// </summary>
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class FormatAttribute : Attribute {

		/// <summary>
		/// Keeps the parameter name as given, with no check against the marked method's parameters;
		/// null is stored unchanged.
		/// </summary>
		public FormatAttribute(string formatParameterName) {
			FormatParameterName = formatParameterName;
		}

		[Applicability]
		public string FormatParameterName {
			get;
			private set;
		}
	}

	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
	public sealed class ParameterOnlyAttribute : Attribute {

		public ParameterOnlyAttribute() {
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class ParameterNameAttribute : Attribute {

		/// <summary>
		/// This overload leaves ParameterName null.
		/// </summary>
		public ParameterNameAttribute() {
		}

		public ParameterNameAttribute(string parameterName) {
			ParameterName = parameterName;
		}

		[Applicability]
		public string ParameterName {
			get;
			private set;
		}
	}

	/// <summary>
	/// Pure marker with the same target set as SourceMarkerAttribute below; it stores nothing.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = false, Inherited = true)]
	public sealed class MemberMarkerAttribute : Attribute {

		public MemberMarkerAttribute() {
		}
	}

	/// <summary>
	/// Pure marker; it is applied to the definition parameter of FormatDescriptorAttribute's
	/// constructors.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = false, Inherited = true)]
	public sealed class SourceMarkerAttribute : Attribute {

		public SourceMarkerAttribute() {
		}
	}

	/// <summary>
	/// AllowMultiple is true, so one method may carry several descriptors, each with its own
	/// definition.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
	public sealed class FormatDescriptorAttribute : Attribute {

		/// <summary>
		/// Chains with forceFullStates set to false.
		/// </summary>
		public FormatDescriptorAttribute([SourceMarker] string definition) : this(definition, false) {
		}

		public FormatDescriptorAttribute([SourceMarker] string definition, bool forceFullStates) {
			FormatDefinition = definition;
			ForceFullStates = forceFullStates;
		}

		public string FormatDefinition {
			get;
			private set;
		}

		public bool ForceFullStates {
			get;
			private set;
		}
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
	public sealed class TypeMarkerAttribute : Attribute {

		public TypeMarkerAttribute() {
		}
	}

	/// <summary>
	/// Marks itself. AllowMultiple lets a class carry several of these, each wrapping exactly one
	/// type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	[BaseType(typeof(Attribute))]
	public sealed class BaseTypeAttribute : Attribute {

		public BaseTypeAttribute(Type baseType) {
			// The single argument is wrapped in a one-element array; a null argument gives an
			// array holding one null entry.
			BaseTypes = new Type[] { baseType };
		}

		public Type[] BaseTypes {
			get;
			private set;
		}
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class ApplicabilityAttribute : Attribute {

		/// <summary>
		/// Every shorter overload chains into the two-argument constructor, filling the missing
		/// argument with the Default member of its enum.
		/// </summary>
		[Applicability]
		public ApplicabilityAttribute() : this(Permissions.Default, Options.Default) {
		}

		[Applicability]
		public ApplicabilityAttribute(Permissions useKindFlags, Options targetFlags) {
			UseKindFlags = useKindFlags;
			TargetFlags = targetFlags;
		}

		[Applicability]
		public ApplicabilityAttribute(Permissions useKindFlags) : this(useKindFlags, Options.Default) {
		}

		[Applicability]
		public ApplicabilityAttribute(Options targetFlags) : this(Permissions.Default, targetFlags) {
		}

		[Applicability]
		public Permissions UseKindFlags {
			get;
			private set;
		}

		[Applicability]
		public Options TargetFlags {
			get;
			private set;
		}
	}

	/// <summary>
	/// Same shape as ApplicabilityAttribute, but AttributeUsage limits it to classes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ClassApplicabilityAttribute : Attribute {

		[Applicability]
		public ClassApplicabilityAttribute() : this(Permissions.Default, Options.Default) {
		}

		[Applicability]
		public ClassApplicabilityAttribute(Permissions useKindFlags, Options targetFlags) {
			UseKindFlags = useKindFlags;
			TargetFlags = targetFlags;
		}

		[Applicability]
		public ClassApplicabilityAttribute(Permissions useKindFlags) : this(useKindFlags, Options.Default) {
		}

		[Applicability]
		public ClassApplicabilityAttribute(Options targetFlags) : this(Permissions.Default, targetFlags) {
		}

		[Applicability]
		public Permissions UseKindFlags {
			get;
			private set;
		}

		[Applicability]
		public Options TargetFlags {
			get;
			private set;
		}
	}

	/// <summary>
	/// Has no AttributeUsage of its own, so it takes Attribute's usage: every target, AllowMultiple
	/// false, Inherited true.
	/// </summary>
	[ClassApplicability]
	public sealed class ClassMarkerAttribute : Attribute {

		public ClassMarkerAttribute() {
		}

		/// <summary>
		/// The comment argument is not kept in any property.
		/// </summary>
		public ClassMarkerAttribute(string comment) {
		}
	}

	/// <summary>
	/// AllowMultiple is not given, so it stays false.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
	public sealed class ParameterTagAttribute : Attribute {

		public ParameterTagAttribute() {
		}
	}

	[AttributeUsage(AttributeTargets.Method, Inherited = true)]
	public sealed class MethodTagAttribute : Attribute {

		public MethodTagAttribute() {
		}
	}

	/// <summary>
	/// Not sealed, so DerivedPathAttribute, MethodPathAttribute and MethodBasePathAttribute derive
	/// from it; each of them declares its own AttributeUsage.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public class BasePathAttribute : Attribute {

		/// <summary>
		/// Leaves BasePath null; the derived classes' parameterless constructors also run this
		/// overload.
		/// </summary>
		public BasePathAttribute() {
		}

		[Applicability]
		public BasePathAttribute([BasePath] string basePath) {
			BasePath = basePath;
		}

		[Applicability]
		public string BasePath {
			get;
			private set;
		}
	}

	/// <summary>
	/// Holds an optional string; the parameterless overload leaves AnonymousProperty null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
	public sealed class NoteAttribute : Attribute {

		[Applicability]
		public string AnonymousProperty {
			get;
			private set;
		}

		public NoteAttribute() {
		}

		public NoteAttribute(string anonymousProperty) {
			AnonymousProperty = anonymousProperty;
		}
	}

	/// <summary>
	/// Declares its own AnonymousProperty. Neither constructor passes a path to the base, so the
	/// inherited BasePath stays null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class DerivedPathAttribute : BasePathAttribute {

		[Applicability]
		public string AnonymousProperty {
			get;
			private set;
		}

		[Applicability]
		public DerivedPathAttribute() {
		}

		public DerivedPathAttribute(string anonymousProperty) {
			AnonymousProperty = anonymousProperty;
		}
	}

	/// <summary>
	/// Same shape as NoteAttribute: an optional string that stays null when omitted.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
	public sealed class LabelAttribute : Attribute {

		[Applicability]
		public string AnonymousProperty {
			get;
			private set;
		}

		public LabelAttribute() {
		}

		public LabelAttribute(string anonymousProperty) {
			AnonymousProperty = anonymousProperty;
		}
	}

	/// <summary>
	/// Pure parameter marker, like ParameterSwitchAttribute, ParameterHintAttribute and
	/// ParameterOptionAttribute below.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class ParameterFlagAttribute : Attribute {

		public ParameterFlagAttribute() {
		}
	}

	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class ParameterSwitchAttribute : Attribute {

		public ParameterSwitchAttribute() {
		}
	}

	/// <summary>
	/// Widens the base's parameter-only target to methods as well; BasePath stays null here.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
	public sealed class MethodPathAttribute : BasePathAttribute {

		public MethodPathAttribute() {
		}
	}

	/// <summary>
	/// Pure marker allowed on classes and methods only.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
	public sealed class ClassOrMethodAttribute : Attribute {

		public ClassOrMethodAttribute() {
		}
	}

	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class ParameterHintAttribute : Attribute {

		public ParameterHintAttribute() {
		}
	}

	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class ParameterOptionAttribute : Attribute {

		public ParameterOptionAttribute() {
		}
	}

	/// <summary>
	/// Same as MethodPathAttribute: methods or parameters, with BasePath left null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
	public sealed class MethodBasePathAttribute : BasePathAttribute {

		public MethodBasePathAttribute() {
		}
	}

	/// <summary>
	/// Pure marker allowed on properties and parameters.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
	public sealed class PropertyOrParameterAttribute : Attribute {

		public PropertyOrParameterAttribute() {
		}
	}

	/// <summary>
	/// Pure marker on methods or parameters; Inherited is set explicitly and AllowMultiple stays
	/// false.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
	public sealed class InheritedMarkerAttribute : Attribute {

		public InheritedMarkerAttribute() {
		}
	}

}
