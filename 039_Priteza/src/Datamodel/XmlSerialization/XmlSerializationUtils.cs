/*
 * Checks by reflection that types used with the XML serialization follow its conventions, and
 * caches the methods it finds for each type. A non-abstract type needs a public static
 * FromXml(XmlDeserializationInfo) returning exactly that type. The topmost IXmlSerializable type
 * of a non-sealed hierarchy also needs static GetStringIdForType(Type) and
 * GetTypeFromStringId(string), whose MethodInfos are copied to each checked subclass. The Invoke
 * helpers run CheckType first, then call the cached methods for XmlSerializationInfo and
 * XmlDeserializationInfo.
 */
using System.Collections.Generic;
using System;
using System.Reflection;

namespace Priteza.Datamodel.XmlSerialization
{
  internal static class XmlSerializationUtils
  {
    /// <summary>
    /// On a first check, this lets CheckTypeInternal's BadTypeException propagate; on later checks
    /// of a failed type, it throws the stored inner exception instead.
    /// </summary>
    internal static void CheckType( System.Type type )
    {
      Exception exc = CheckTypeInternal( type );

      if ( exc != null )
      {
        throw exc;
      }
    }

    private static readonly Dictionary<System.Type, SerializableTypeInfo> s_analyzedTypes = new Dictionary
      <System.Type, SerializableTypeInfo>();

    private static Exception CheckTypeInternal( System.Type type )
    {
      // A cached type returns its stored result: null when valid, or the inner exception recorded
      // when the first check failed.
      if ( s_analyzedTypes.ContainsKey( type ) )
      {
        return s_analyzedTypes[type].TypeCheckResult;
      }

      // The entry exists before inspection, so the loop's first recursive call on this same type
      // hits the cache and returns null.
      s_analyzedTypes[type] = new SerializableTypeInfo();

      Exception exc;

      s_analyzedTypes[type].StaticConstructionMethod = GetStaticConstructionMethod( type, out exc );

      if ( exc != null )
      {
        s_analyzedTypes[type].TypeCheckResult = exc;
        throw new BadTypeException( "Cannot get required method for type.", exc, type );
      }

      // The loop climbs base types while they implement IXmlSerializable, checking each one. When
      // it stops, previousType is the topmost such type; for example, for C : B : A where A's base
      // is object, previousType ends as A.
      System.Type previousType = type;
      System.Type currentType = type;

      while ( type != typeof(object) )
      {
        if ( !IsXmlSerializable( currentType ) )
        {
          break;
        }

        exc = CheckTypeInternal( currentType );

        if ( exc != null )
        {
          s_analyzedTypes[type].TypeCheckResult = exc;
          throw new BadTypeException( "Type is not suitable for serialization.", exc, type );
        }

        previousType = currentType;
        currentType = currentType.BaseType;
      }

      // Only the hierarchy root that can be subclassed must supply the id mappings. A sealed root
      // gets none, so HasVirtualConstruction is false for it unless it is abstract.
      if ( previousType == type && !type.IsSealed )
      {
        s_analyzedTypes[type].TypeToStringIdMethod = GetTypeToStringIdMethod( type, out exc );

        if ( exc != null )
        {
          s_analyzedTypes[type].TypeCheckResult = exc;
          throw new BadTypeException( "The type should either be sealed or provide methods to map types to strings.",
            exc, type );
        }

        s_analyzedTypes[type].StringIdToTypeMethod = GetStringIdToTypeMethod( type, out exc );

        if ( exc != null )
        {
          s_analyzedTypes[type].TypeCheckResult = exc;
          throw new BadTypeException( "The type should either be sealed or provide methods to map types to strings.",
            exc, type );
        }
      }
      else
      {
        // Non-root types reuse the root's mapping methods, which the loop's recursive check has
        // already cached.
        s_analyzedTypes[type].StringIdToTypeMethod = s_analyzedTypes[previousType].StringIdToTypeMethod;
        s_analyzedTypes[type].TypeToStringIdMethod = s_analyzedTypes[previousType].TypeToStringIdMethod;
      }

      return s_analyzedTypes[type].TypeCheckResult;
    }

    class SerializableTypeInfo
    {
      public MethodInfo StringIdToTypeMethod;
      public MethodInfo TypeToStringIdMethod;
      public MethodInfo StaticConstructionMethod;

      public Exception TypeCheckResult;

      public bool HasVirtualConstruction
      {
        get
        {
          // Virtual construction needs both mapping directions: one to write the "type" attribute
          // and one to read it back.
          return StringIdToTypeMethod != null && TypeToStringIdMethod != null;
        }
      }
    }

    internal static object InvokeStaticConstructionMethod( XmlDeserializationInfo info, System.Type type )
    {
      CheckType( type );

      MethodInfo methodInfo = s_analyzedTypes[type].StaticConstructionMethod;

      object[] args = new object[] { info };
      // A null target invokes the static method, and info is its only argument.
      return methodInfo.Invoke( null, args );
    }

    internal static System.Type InvokeStringIdToTypeMethod( System.Type typeInHierarchy, string id )
    {
      CheckType( typeInHierarchy );

      MethodInfo methodInfo = s_analyzedTypes[typeInHierarchy].StringIdToTypeMethod;

      object[] args = new object[] { id };
      return (System.Type)methodInfo.Invoke( null, args );
    }

    internal static string InvokeTypeToStringIdMethod( System.Type type )
    {
      CheckType( type );

      MethodInfo methodInfo = s_analyzedTypes[type].TypeToStringIdMethod;

      // The type itself is passed, so GetStringIdForType returns the id for that concrete type.
      object[] args = new object[] { type };
      return (string)methodInfo.Invoke( null, args );
    }

    internal static bool HasVirtualConstruction( System.Type type )
    {
      CheckType( type );

      // Abstract types count as virtual even without mappings, since the concrete type must always
      // come from the "type" attribute.
      return type.IsAbstract || s_analyzedTypes[type].HasVirtualConstruction;
    }

    private static MethodInfo GetStaticConstructionMethod( System.Type type, out Exception exception )
    {
      exception = null;

      MethodInfo methodInfo = type.GetMethod( "FromXml", new System.Type[] { typeof(XmlDeserializationInfo) } );

      // Abstract types skip these checks, so their cached FromXml may be null.
      if ( !type.IsAbstract )
      {
        if ( methodInfo == null )
        {
          exception = new BadTypeException(
            "Type does not have FromXml method with one argument of type XmlDeserializationInfo.", type );
          return null;
        }

        if ( !methodInfo.IsStatic )
        {
          exception = new BadTypeException( "FromXml method must be static.", type );
          return null;
        }

        // The return type must equal the type exactly; a base or derived return type is rejected.
        if ( methodInfo.ReturnType != type )
        {
          exception = new BadTypeException( "FromXml method must have the return type of type in which it is declared.",
            type );
          return null;
        }
      }

      return methodInfo;
    }

    private static MethodInfo GetTypeToStringIdMethod( System.Type type, out Exception exception )
    {
      exception = null;

      MethodInfo methodInfo = type.GetMethod( "GetStringIdForType", new System.Type[] { typeof(System.Type) } );

      if ( methodInfo == null )
      {
        exception = new BadTypeException( "Type does not have GetStringIdForType method with one argument of type 'System.Type'.", type );
        return null;
      }

      if ( !methodInfo.IsStatic )
      {
        exception = new BadTypeException( "GetStringIdForType method must be static.", type );
        return null;
      }

      if ( methodInfo.ReturnType != typeof(string) )
      {
        exception = new BadTypeException( "GetStringIdForType method must have the return type of type 'System.String'.", type );
        return null;
      }

      return methodInfo;
    }

    private static MethodInfo GetStringIdToTypeMethod( System.Type type, out Exception exception )
    {
      exception = null;

      MethodInfo methodInfo = type.GetMethod( "GetTypeFromStringId", new System.Type[] { typeof(string) } );

      if ( methodInfo == null )
      {
        exception = new BadTypeException( "Type does not have GetTypeFromStringId method with one argument of type 'System.String'.", type );
        return null;
      }

      if ( !methodInfo.IsStatic )
      {
        exception = new BadTypeException( "GetTypeFromStringId method must be static.", type );
        return null;
      }

      if ( methodInfo.ReturnType != typeof(System.Type) )
      {
        exception = new BadTypeException( "GetTypeFromStringId method must have the return type of type 'System.Type'.", type );
        return null;
      }

      return methodInfo;
    }

    private static bool IsXmlSerializable( System.Type type )
    {
      bool result = false;

      // GetInterfaces includes interfaces inherited from base types, so any subclass of an
      // implementing type passes.
      foreach ( System.Type interfaceType in type.GetInterfaces() )
      {
        if ( interfaceType == typeof(IXmlSerializable) )
        {
          result = true;
          break;
        }
      }

      return result;
    }
  }
}
