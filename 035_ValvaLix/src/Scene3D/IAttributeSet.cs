/*
 * Defines a typed name-value store for scene item attributes. It can be enumerated as name-object
 * pairs and written to or read from a binary stream. Callers should check with the matching
 * Has*Attribute before a typed Get, because typed getters return null or the type's default on a
 * missing or mistyped name. Two generic GetAttribute overloads take the fallback either as a value
 * or as a factory.
 */
using GalmeRel;
using System;
using System.Collections.Generic;
using System.IO;

namespace ValvaLix.Scene3D
{
	/// <summary>
	/// Interface of scene item's attribute set. Unlike String-based attribute sets, this one can contain
	/// some more attribute types. Specifically:
	/// 
	/// Point3D - 3D point or rather a direction. Stored in 3 float variables.
	/// Vector3D - 3D vector, stored as 3 float variables.
	/// ColorF - color with floating channels, stored as RGB triplet.
	/// </summary>
	public interface IAttributeSet : IEnumerable<KeyValuePair<string, object>>
	{
		// sets the contents of this attribute set the same as of one of another
		void AssignFrom(IAttributeSet from);

		// Gets the first value of the attribute.
		// If there is no such attribute or attribute is of a different type
		// then NULL is returned(), or its default in case of Attribute<T>() members.
		// These are the variations for each type supported - String, Boolean, Enum, Integer, Float, Double, Point3D, Vector3D, ColorF.
		// Corresponding Has*Attribute() should be used to check if attribute value can be retrieved.
		string GetStringAttribute(string name);

		bool GetBooleanAttribute(string name);

		int GetIntegerAttribute(string name);

		float GetFloatAttribute(string name);

		double GetDoubleAttribute(string name);

		Float3 GetPoint3DAttribute(string name);

		Float4 GetColorFAttribute(string name);

		// Checks whether attribute with given name exist.
		// There are no type-specific variants of this method.
		bool HasAttribute(string name);
		
		// Checks whether the attribute exist and have the same type as the requested.
		bool HasStringAttribute(string name);
		bool HasBooleanAttribute(string name);
		bool HasIntegerAttribute(string name);
		bool HasFloatAttribute(string name);
		bool HasDoubleAttribute(string name);
		bool HasPoint3DAttribute(string name);
		bool HasColorFAttribute(string name);
		
		// sets the attribute value(s) given its name
		void SetAttribute(string name, string value);
		void SetAttribute(string name, bool value);
		void SetAttribute(string name, int value);
		void SetAttribute(string name, float value);
		void SetAttribute(string name, double value);
		/// <summary>
		/// Float3 backs both point and vector attributes; there is no separate vector getter or
		/// setter.
		/// </summary>
		void SetAttribute(string name, Float3 value);
		void SetAttribute(string name, Float4 value);

		// gets an attribute value given its name and the type
		// if there is no such attribute, default is returned instead
		T GetAttribute<T>(string name, Func<T> defaultValue);

		int Count { get; }

		// binary read/write
		void Write(BinaryWriter writer);

		/// <summary>
		/// Read expects the layout Write produces, so the two must change together.
		/// </summary>
		void Read(BinaryReader reader);

		/// <summary>
		/// Unlike the Func overload, this fallback is evaluated by the caller before the call, even
		/// when the attribute exists.
		/// </summary>
		T GetAttribute<T>(string name, T defaultValue);
	}
}
