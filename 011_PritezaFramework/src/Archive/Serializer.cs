/*
 * Converts objects to and from trees of ArchiveNode values by reflection, through a singleton
 * created on first use. ToArchiveNode first offers the object to each registered custom serializer
 * in order. Only when none of them produces a node does it apply built-in rules: strings and enums
 * become text, primitives use invariant formatting, a HashSet of DrawingLayersTypes becomes a
 * comma list, and other objects get one child per public readable and writable instance property.
 * InitObject goes the other way: it matches children to properties by name, parses text back into
 * values and fills nested objects in place. Properties marked with CompensateDPIAttribute are
 * divided by the DPI factor when written and passed through DpiCompensateHelper.CompensateDpi when
 * read, and an optional list of settings types limits which properties take part.
 */
namespace Priteza.Framework.Archive
{
	using System;
	using System.Collections;
	using System.Reflection;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using Priteza.Framework.Module;
	using Priteza.Framework.Util;
	using Priteza.Framework.Settings;
	using System.Collections.Generic;
	using Priteza.Datamodel.Output;

	/// <summary>
	/// database property saver/loader
	/// </summary>
	public class Serializer
	{
		#region Class Variables

		/// <summary>
		/// Custom serializers kept in registration order; the first one that handles a value wins.
		/// The default serializer added by the constructor is always first.
		/// </summary>
		private ArrayList customSerializers = new ArrayList();        

		#endregion
		#region Class Constructors

		private static Serializer instance;

		/// <summary>
		/// Created on first request. The private constructor makes this the only way to get a
		/// Serializer.
		/// </summary>
		public static Serializer GetInstance()
		{
			if (instance == null)
				instance = new Serializer();
			return instance;
		}

		private Serializer()
        {
			AddCustomSerializer(new DefaultCustomSerializer());
		}

		#endregion

		#region Class Methods

		/// <summary>
		/// Serialize object
		/// </summary>
		/// <param name="o">The object to be serialized.</param>
		/// <param name="nodeName"></param>
		/// <returns></returns>
		public ArchiveNode ToArchiveNode(object o, string nodeName, List<PriteZaSettingsType> settingsTypes = null)
		{
			// Custom serializers are asked first; a non-null node from one of them is returned as
			// it is and skips every rule below.
			ArchiveNode node = ToArchiveNodeIntl(o, nodeName);
			if (node == null)
			{
				node = new ArchiveNode(nodeName);
				if (o == null)
                {
                    // A null object becomes an empty leaf, so the property name still appears in
                    // the archive.
                    node.Value =  "";
                }
				else
				{
					Type type = o.GetType();
					if (type == typeof(string))
					{
						node.Value = o.ToString();
					}
					else if (type.IsPrimitive)
					{
						// Primitives are formatted through their ToString(IFormatProvider)
						// overload with the invariant number format, so a double 1.5 is written as
						// "1.5" under any user culture.
						MethodInfo mi = type.GetMethod("ToString", new Type [] {typeof(IFormatProvider)});
						node.Value = (string)mi.Invoke(o, new object[] {System.Globalization.NumberFormatInfo.InvariantInfo});
					}
					else if (type.IsEnum)
					{
						node.Value = o.ToString();
					}
                    else if (type.IsGenericType && type == typeof(HashSet<DrawingLayersTypes>))
					{
						// Each layer is appended with a trailing comma, and the last comma is
						// trimmed afterwards; a set holding layers X and Y gives "X,Y".
						foreach (DrawingLayersTypes value in (HashSet<DrawingLayersTypes>)o)
						{
							node.Value += value + ",";
						}
						node.Value = node.Value.TrimEnd(',');
					}
					else if (type.GetProperties().Length > 0)
					{
						// Any other type with public properties becomes a branch. A type with none
						// reaches the final else and yields null, which callers treat as nothing
						// to add.
						PropertyInfo[] propertyInfos = type.GetProperties();
						foreach (PropertyInfo pi in propertyInfos)
						{
							// Indexers are excluded because the getter is invoked without
							// arguments.
							if (pi.CanRead && pi.CanWrite && !IsStatic(pi) && pi.GetIndexParameters().Length == 0)
							{
								object[] attrs = pi.GetCustomAttributes(typeof(BrowsableAttribute), false);
								bool skip = false;
								foreach (object attr in attrs)
									if (!((BrowsableAttribute)attr).Browsable) { skip = true; break;}
								if (!skip)
								{
                                    try
                                    {
                                        // if settingsTypes is specified, verify that current property should be used for the specified settingsTypes
                                        if (settingsTypes != null && type != typeof(System.Drawing.Size) && type != typeof(System.Drawing.Point) && type != typeof(System.Drawing.Printing.Margins) && type != typeof(Rectangle))
                                        {
                                            List<PriteZaSettingsType> allowedForSettings = null;

                                            object[] allowedForSettingsAttrs = pi.GetCustomAttributes(typeof(SettingsTypeAttribute), false);
                                            if (allowedForSettingsAttrs.Length > 0)
                                            {
                                                SettingsTypeAttribute t = allowedForSettingsAttrs[0] as SettingsTypeAttribute;
                                                if (t != null)
                                                    allowedForSettings = t.SettingsTypes;
                                            }

                                            // A property without SettingsTypeAttribute, or whose
                                            // listed types share none with settingsTypes, is
                                            // skipped. For example, attribute [X, Y] with
                                            // settingsTypes [Y] keeps it. If an exception occurs
                                            // during this check, it is swallowed and the property
                                            // is written unfiltered.
                                            var skipProp = true;
                                            if (allowedForSettings != null)
                                            {
                                                foreach (var type1 in allowedForSettings)
                                                {
                                                    if (settingsTypes.Contains(type1))
                                                    {
                                                        skipProp = false;
                                                        break;
                                                    }
                                                }
                                            }

                                            // if property shouldn't be used with specified settingsTypes, skip it
                                            if (skipProp)
                                                continue;
                                        }
                                    }
                                    catch { }

                                    // A null value still produces an empty child named after the
                                    // property.
                                    object value = GetPropertyValue(o, pi);
									ArchiveNode child = null;
									if (value == null)
									{
										child = new ArchiveNode(pi.Name); 
									}
									else
									{
										// DPI-marked values are turned back into unscaled units
										// before writing, so the stored numbers do not depend on
										// the current screen scaling. Only int, Size and Point are
										// converted; other types are written unchanged.
										object[] attrs1 = pi.GetCustomAttributes(typeof(CompensateDPIAttribute), false);
										if (attrs1.Length > 0)
										{
											if (pi.PropertyType == typeof(int))
												value = GetOriginalSystemValue((double)(int)value);
											else if (pi.PropertyType == typeof(System.Drawing.Size))
												value = GetOriginalSystemValue((System.Drawing.Size)value);
											else if (pi.PropertyType == typeof(System.Drawing.Point))
												value = GetOriginalSystemValue((System.Drawing.Point)value);
										}

										// Recurses with the same settingsTypes, so nested objects
										// are filtered by the same list.
										child = ToArchiveNode(value, pi.Name, settingsTypes);
									}
									if (child != null)
										node.SubNodes.Add(child);
								}
							}
						}
					}
					else
						node = null;
				}
			}
			return node;
		}

		/// <summary>
		/// Gets a value indicating whether the property can be serialized/deserialized.
		/// </summary>
		/// <param name="pi">The PropertyInfo instance.</param>
		/// <returns></returns>
		public static bool IsPropertyToCompare(PropertyInfo pi)
		{
			// Uses the same readable, writable, non-static and Browsable rules as ToArchiveNode,
			// but does not exclude indexers or look at settings types.
			if (!pi.CanRead || !pi.CanWrite || IsStatic(pi) )
				return false;
			object[] attrs = pi.GetCustomAttributes(typeof(BrowsableAttribute), false);
			foreach (object attr in attrs)
			{
				if (!((BrowsableAttribute)attr).Browsable)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Produces the single-line text ToArchiveNode would write for a leaf. Null gives an empty
		/// string, and custom serializers get the first chance through ToStringValue. After that
		/// the string, primitive and enum rules apply, and any other value, including the layer
		/// set, gives an empty string.
		/// </summary>
		public string GetPropertyStringValue(object properties, PropertyInfo pi)
		{
			object value = GetPropertyValue(properties, pi);
			if (value == null)
				return string.Empty;

			object[] attrs = pi.GetCustomAttributes(typeof(CompensateDPIAttribute), false);
			if (attrs.Length > 0)
			{
                if (pi.PropertyType == typeof(int))
                    value = GetOriginalSystemValue((double)(int)value);
                else if (pi.PropertyType == typeof(System.Drawing.Size))
                    value = GetOriginalSystemValue((System.Drawing.Size)value);
                else if (pi.PropertyType == typeof(System.Drawing.Point))
                    value = GetOriginalSystemValue((System.Drawing.Point)value);
			}

			object val = value;
			// A custom serializer may replace val by reference. Its result is cast with as, so a
			// non-string result comes back as null.
			if (ToStringIntl(ref val))
				return val as string;

			Type type = val.GetType();
			if (type == typeof(string))
				return val.ToString();
			
			if (type.IsPrimitive)
			{
				MethodInfo mi = type.GetMethod("ToString", new Type [] {typeof(IFormatProvider)});
				return (string)mi.Invoke(val, new object[] {System.Globalization.NumberFormatInfo.InvariantInfo});
			}
			
			if (type.IsEnum)
				return val.ToString();

			return string.Empty;
		}

		/// <summary>
		/// Deserialize properties from an archive node
		/// </summary>
		/// <param name="o">The database object to be deserialized.</param>
		/// <param name="node"></param>
		public void InitObject(object o, ArchiveNode node, List<PriteZaSettingsType> settingsTypes = null)
		{
			// A null object or node is a no-op.
			if (o == null)
				return;

			if (node == null)
				return;

			foreach (ArchiveNode child in node.SubNodes)
			{
				// A child whose name matches no public property gives a null pi, and
				// GetPropertyValue returns null for it. Custom serializers are still asked, but
				// both branches below then skip the child.
				PropertyInfo pi = o.GetType().GetProperty(child.Name);
				object value = GetPropertyValue(o, pi);
				// The current property value is needed both for custom serializers and for filling
				// nested objects in place. When that value is null, this branch is skipped unless
				// the property is a string and the node holds text.
				if (!InitObjectIntl(ref value, child) && pi != null && (value != null || pi.PropertyType == typeof(string) && child.Value != "") && pi.CanRead && pi.CanWrite && !IsStatic(pi))
				{
					// A child with sub-nodes fills the existing nested object in place, and value
					// keeps that reference, which the setter below assigns back. settingsTypes is
					// not passed down, so nested properties are not filtered.
					if (child.HasSubNodes())
						InitObject(value, child);
					else if (pi.PropertyType == typeof(string))
						value = child.Value;
					else if (pi.PropertyType.IsPrimitive)
					{
                        // trick for decimals
                        Type[] types = new Type[] {typeof(string), typeof(System.Globalization.NumberFormatInfo)};
						// Parse with a format provider and the invariant format is tried first, so
						// "1.5" parses the same under any culture. Types without that overload
						// fall back to Parse(string).
						object[] parameters = new object[] {child.Value, System.Globalization.NumberFormatInfo.InvariantInfo};
						MethodInfo ParseMethodInfo = pi.PropertyType.GetMethod("Parse", types);
						if (ParseMethodInfo == null)
						{
							types = new Type [] {typeof(string)};
							parameters = new object[] {child.Value};
							ParseMethodInfo = pi.PropertyType.GetMethod("Parse", types);
						}

						// If neither overload exists, value keeps the current property value, and
						// that value is assigned back unchanged.
						if (ParseMethodInfo != null)
							value = ParseMethodInfo.Invoke(null, parameters);
					}
					else if (pi.PropertyType.IsEnum)
					{
						try
						{
							// An unknown enum name skips this property and leaves it as it was.
							value = Enum.Parse(pi.PropertyType, child.Value);
						}
						catch
						{
							continue;
						}
					}
                    else if (pi.PropertyType == typeof(HashSet<DrawingLayersTypes>))
					{
						// Names that do not parse are dropped. For example, "X,bad" yields a set
						// holding only X, and an empty string yields an empty set.
						string[] drawingLayersStrTypes = child.Value.Split(',');
						if (drawingLayersStrTypes != null && drawingLayersStrTypes.Length > 0)
						{
                            HashSet<DrawingLayersTypes> drawingLayersTypes = new HashSet<DrawingLayersTypes>();
							foreach (var str in drawingLayersStrTypes)
							{
                                DrawingLayersTypes type = default;
								if (Enum.TryParse<DrawingLayersTypes>(str, out type))
									drawingLayersTypes.Add(type);
							}
							value = drawingLayersTypes;
						}
					}
					else if (child.Value == "")
						continue;
				}

				// Reached whenever pi has a public setter, including when the branch above was
				// skipped. In that case value is still what InitObjectIntl left or the current
				// property value.
				if (pi != null && pi.GetSetMethod() != null)
				{
					try
					{
						// if settingsTypes is specified, verify that current setting should be used for the specified settingsTypes
						if (settingsTypes != null)
						{
							// Same settings-type filter as in ToArchiveNode, but without the
							// exception for Size, Point, Margins and Rectangle. An exception
							// during the check is ignored and the value is set anyway.
							List<PriteZaSettingsType> allowedForSettings = null;

							object[] allowedForSettingsAttrs = pi.GetCustomAttributes(typeof(SettingsTypeAttribute), false);
							if (allowedForSettingsAttrs.Length > 0)
							{
								SettingsTypeAttribute t = allowedForSettingsAttrs[0] as SettingsTypeAttribute;
								if (t != null)
									allowedForSettings = t.SettingsTypes;
							}

							var skipSetting = true;
							if (allowedForSettings != null)
							{
								foreach (var type in allowedForSettings)
								{
									if (settingsTypes.Contains(type))
									{
										skipSetting = false;
										break;
									}
								}
							}

							//	if setting shouldn't be used with specified settingsTypes, skip it
							if (skipSetting)
								continue;
						}
					}
					catch { }

					try
					{
						if (value != null)
						{
							// initialize properties affected by DPI with initial values
							object[] setMethodAttrs = pi.GetCustomAttributes(typeof(CompensateDPIAttribute), false);
							// Mirror of the conversion in ToArchiveNode: stored unscaled values go
							// through DpiCompensateHelper.CompensateDpi before they are assigned.
							if (setMethodAttrs.Length > 0)
							{
                                if (pi.PropertyType == typeof(int))
                                    value = DpiCompensateHelper.CompensateDpi((int)value);
                                else if (pi.PropertyType == typeof(System.Drawing.Size))
                                    value = DpiCompensateHelper.CompensateDpi((System.Drawing.Size)value);
                                else if (pi.PropertyType == typeof(System.Drawing.Point))
                                    value = DpiCompensateHelper.CompensateDpi((System.Drawing.Point)value);
							}
						}
							
						pi.GetSetMethod().Invoke(o, new Object [] {value});
					}
					catch (Exception e)
					{
						// Reflection wraps setter exceptions. A NotSupportedException thrown by
						// the setter only skips this property; anything else is rethrown to the
						// caller.
						if (e.InnerException != null && e.InnerException is NotSupportedException)
							continue;
						throw;
					}
				}
			}
		}
		
		public void AddCustomSerializer(ICustomSeriaizer serializer)
		{
			// Added after the default serializer, so it is consulted only for values that earlier
			// serializers do not claim.
			customSerializers.Add(serializer);
		}

		public static object GetPropertyValue(object o, PropertyInfo pi)
		{
			// A null pi gives null. Otherwise the property must have a public getter, since
			// GetGetMethod only returns public accessors.
			if (pi == null)
				return null;
			return pi.GetGetMethod().Invoke(o, null);
		}

		public static bool IsStatic(PropertyInfo pi)
		{
			// GetGetMethod and GetSetMethod return only public accessors, so a property whose
			// accessors are all non-public also reaches the ArgumentException below.
			MethodInfo mi = pi.GetGetMethod();

			if (mi == null)
			{	// for write-only non-indexed property getter equals null
				// but setter is not null in this case, so we try to check
				// static via setter
				mi = pi.GetSetMethod();
			}

			// now we know that setter and getter both are null
			// this property is impossible
			if (mi == null)
			{
				throw new ArgumentException(
					"The specified property has no Get- and Set- methods.");
			}

			return mi.IsStatic;
		}

		#endregion

		#region Class Private Methods

		/// <summary>
		/// Serialize object
		/// </summary>
		/// <param name="o">The object to be serialized.</param>
		/// <param name="nodeName"></param>
		/// <returns></returns>
		private ArchiveNode ToArchiveNodeIntl(object o, string nodeName)
		{
			ArchiveNode node = null;
			// Returns the first non-null node in registration order, or null when no serializer
			// handles the object.
			foreach (object i in customSerializers)
			{
				node = ((ICustomSeriaizer)i).ToArchiveNode(o, nodeName);
				if (node != null)
					break;
			}
			return node;
		}

		private bool ToStringIntl(ref object o)
		{
			// Stops at the first serializer that reports success; o may have been replaced by that
			// serializer.
			foreach (object i in customSerializers)
				if (((ICustomSeriaizer)i).ToStringValue(ref o))
					return true;
			return false;
		}

		private bool InitObjectIntl(ref object o, ArchiveNode node)
		{
			bool initialized = false;
			// True when a custom serializer filled or replaced o from the node. The remaining
			// serializers are then not asked.
			foreach (object i in customSerializers)
				if (((ICustomSeriaizer)i).InitObject(ref o, node))
				{
					initialized = true;
					break;
				};
			return initialized;
		}

		#region DPI Compensate functions

		/// <summary>
		/// Return original system value (from Size) which will be DPI compensated
		/// </summary>
		/// <param name="sizeValue">value to be converted to original</param>
		/// <returns>converted value</returns>
		private static int GetOriginalSystemValue(double sizeValue)
		{
            // The factor is what CompensateDpi makes of 1.0. If it returns 1.5, a value of 150
            // becomes 100, and because the cast truncates, 151 also gives 100.
            var dpiCoefficient = DpiCompensateHelper.CompensateDpi(1.0);
			return (int)(sizeValue / dpiCoefficient);
		}

		/// <summary>
		/// Return original system value (from Size) which will be undone
		/// </summary>
		/// <param name="sizeValue">value to be converted to original</param>
		/// <returns>converted value</returns>
		private static Size GetOriginalSystemValue(Size sizeValue)
		{
			var dpiCoefficient = DpiCompensateHelper.CompensateDpi(1.0);
			// Both dimensions are divided by the same factor and truncated; with factor 1.25,
			// width 101 becomes 80.
			return new Size((int)(sizeValue.Width / dpiCoefficient), (int)(sizeValue.Height / dpiCoefficient));
		}

		/// <summary>
		/// Return original system value (from Point) which will be undone
		/// </summary>
		/// <param name="point">value to be converted to original</param>
		/// <returns>converted value</returns>
		private static Point GetOriginalSystemValue(Point point)
		{
			var dpiCoefficient = DpiCompensateHelper.CompensateDpi(1.0);
			// Truncation is toward zero, so with factor 1.25, X = -101 gives -80 and X = 101 gives
			// 80.
			return new Point((int)(point.X / dpiCoefficient), (int)(point.Y / dpiCoefficient));
		}

		#endregion

		#endregion
	}
}
