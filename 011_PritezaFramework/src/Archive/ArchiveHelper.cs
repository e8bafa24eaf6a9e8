/*
 * Converts between objects and archive node trees by reflection. ToArchiveNode turns each public,
 * readable, writable, instance property of an object into a subnode through ObjectToArchiveNode,
 * which writes strings, primitives (in invariant number format), enums and Color as text and
 * descends into any other property type as nested subnodes. InitObject walks the same shape back:
 * it matches subnodes to properties by name, parses text values, recurses into nested objects that
 * already exist, and writes each result through the property's setter. IsStatic is the filter both
 * directions use to skip static properties.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Drawing;
using System.Globalization;

namespace Priteza.Framework.Archive
{
	public class ArchiveHelper
	{
		public static string NAMELESS_NODE = "nameless-node";

		public static void AddCustomSerializer(ICustomSeriaizer serializer)
		{
			customSerializers.Add(serializer);
		}

		static private ArrayList customSerializers = new ArrayList();

		public static ArchiveNode ToArchiveNode(object o, string nodeName)
		{
			ArchiveNode retVal = new ArchiveNode(nodeName);

			// GetProperties returns public properties only, so non-public state is never archived;
			// o must not be null, since GetType is called on it.
			PropertyInfo[] properties = o.GetType().GetProperties();
			
			foreach (PropertyInfo current in properties)
			{
				if(current.CanRead && current.CanWrite && !ArchiveHelper.IsStatic(current))
					retVal.SubNodes.Add(ObjectToArchiveNode(o, current));
			}

			return retVal;
		}

		public static void InitObject(object o, ArchiveNode node)
		{
			foreach (ArchiveNode current in node.SubNodes)
			{
                // Subnodes with no matching property, or whose current value is null, are skipped,
                // unless the property is a string and the node holds text.
                PropertyInfo property = o.GetType().GetProperty(current.Name);
                // The current value is read first because nested objects are filled in place
                // rather than created: a null nested object cannot be initialised, and for types
                // not handled below this same value is written back unchanged.
                object property_value = property != null ? GetValue(o, property) : null;


                if (property != null && (property_value != null || property.PropertyType == typeof(string) && current.Value != ""))

				if(property.CanRead && property.CanWrite && !ArchiveHelper.IsStatic(property))
				{
					// A node with subnodes is treated as a nested object and property_value itself
					// is filled recursively; the setter call at the end then assigns that same
					// instance back.
					if(current.HasSubNodes()) // value is object
						InitObject(property_value, current);
					else 
						if(property.PropertyType == typeof(string)) // value is string 
						property_value = current.Value;
					else if(property.PropertyType.IsPrimitive)
					{
						// First choice is a Parse overload taking a string and a NumberFormatInfo
						// with the invariant format, matching the invariant ToString used by
						// ObjectToArchiveNode, so "1.5" reads back as 1.5 under any current
						// culture; types without it fall back to Parse(string).
						Type[] types = {typeof(String), typeof(System.Globalization.NumberFormatInfo)};
						object[] objs = {current.Value, System.Globalization.NumberFormatInfo.InvariantInfo};

                        MethodInfo parsemethod = property.PropertyType.GetMethod("Parse", types);

                        if (parsemethod == null)
                        {
                            types = new Type[] { typeof(String) };
                            objs = new object[] { current.Value };

                            parsemethod = property.PropertyType.GetMethod("Parse", types);
                        }

                        // If neither overload exists, property_value keeps the value read from the
                        // object, so the property is set back to itself.
                        if (parsemethod != null)
                            property_value = parsemethod.Invoke(null, objs);
                    }
                    else if (property.PropertyType.IsEnum) // value is enum
                        property_value = Enum.Parse(property.PropertyType, current.Value);

                    property.GetSetMethod().Invoke(o, new object[] { property_value });
                }
			}
		}

        private static object GetValue(object o, PropertyInfo property)
        {
            return property.GetGetMethod().Invoke(o, null);
        }

		/// <summary>
		/// Static-ness is taken from the public getter, or from the public setter for a write-only
		/// property; a property with neither accessor public is rejected with ArgumentException.
		/// </summary>
		public static bool IsStatic(PropertyInfo pi)
		{
			MethodInfo mi = pi.GetGetMethod();

			if(mi == null)
				mi = pi.GetSetMethod();
			
			if(mi == null)
				throw new ArgumentException("The specified property has no Get- and Set- methods.");
			
			return mi.IsStatic;
		}
		
		/// <summary>
		/// A null property value gives a node with only a name and an empty Value; for nested
		/// objects, indexed properties are skipped because they cannot be read without arguments.
		/// </summary>
		private static ArchiveNode ObjectToArchiveNode(object o, PropertyInfo pi)
		{
			ArchiveNode retVal = new ArchiveNode(pi.Name);
			object propertyVal = GetValue(o, pi);

			if(propertyVal != null)
			{
				if(pi.PropertyType == typeof(string))
					retVal.Value = propertyVal.ToString();
				else if (pi.PropertyType.IsPrimitive)
				{
					Type[] types = {typeof(IFormatProvider)};
					MethodInfo m = pi.PropertyType.GetMethod("ToString", types);
					// The invariant format keeps the text culture-neutral, e.g. a double 1.5 is
					// written as "1.5" even where the current culture uses a comma.
					retVal.Value = (string)m.Invoke(propertyVal, new object[] {NumberFormatInfo.InvariantInfo});
				}
				else if (pi.PropertyType.IsEnum)
					retVal.Value = propertyVal.ToString();
				else if (pi.PropertyType == typeof(Color))
					retVal.Value = propertyVal.ToString(); //don't use Toxxxx - is not invariant, use ToString() instead
				else
				{
					PropertyInfo[] properties = pi.PropertyType.GetProperties();
					if(properties.Length > 0)
					{
						foreach (PropertyInfo current in properties)
						{
							if(current.CanRead && current.CanWrite && !ArchiveHelper.IsStatic(current) && current.GetIndexParameters().Length == 0)
								retVal.SubNodes.Add(ObjectToArchiveNode(propertyVal, current));
						}
					}
				}
			}
			return retVal;
		}
	}
}
