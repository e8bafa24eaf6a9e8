using Priteza.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;

namespace ValvaLix.Messages.Remoting
{
	/// <summary>
    /// Helper methods for serializing and deserializing arguments and return
    /// values of remoting calls.
    /// </summary>
	public static class SerializationHelper
	{
		/// <summary>
		/// These are the only types which can be passed to or from a remoting
		/// call.
		/// Returns true if the type is VALID for serialization.
		/// </summary>
		public static bool CanSerializeType(Type type)
		{
			// passing by value primitive types
			if (type.IsValueType)
			{
				return true;
			}

			// passing by value strings
			if (type == typeof(string))
			{
				return true;
			}

			// passing by value arrays of value types
			if (type.IsArray && type.GetElementType().IsValueType)
			{
				return true;
			}

			// anything which is serializable
			if (type.IsSerializable)
			{
				return true;
			}

			return false;
		}
		
        /// <summary>
        /// Serializes an object.
        /// </summary>
        /// <exception cref="ArgumentException">
        /// Thrown if o is of such a type that it cannot be serialzed.
        /// </exception>
        public static byte[] Serialize(object o)
		{
			if (o == null)
				return new byte[] { };

			var type = o.GetType();
			
			if (!CanSerializeType(type))
			{
				throw new ArgumentException();
			}

			// yak, special case to avoid marshalling byte arrays
			if (type == typeof(byte[]))
			{
				return ((byte[])o).ToArray();
			}

            // serializing a value type
			if (type.IsValueType)
            {
                int size = Marshal.SizeOf(type);
                var bytes = new byte[size];
                var pinnedHandle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
                try
                {
                    // write the structure out as a raw array of bytes
                    Marshal.StructureToPtr(o, pinnedHandle.AddrOfPinnedObject(), false);
                }
                finally
                {
                    pinnedHandle.Free();
                }
                return bytes;
            }

            // serializing strings
            if (type == typeof(string))
            {
                string s = (string)o;
                char[] array = s.ToCharArray();
                return Utils.GetBytes(array);
            }

            if (type.IsArray && type.GetElementType().IsValueType)
            {
                var array = (Array)o;
                int size = GetElementSize(type.GetElementType()) * array.Length;
                var bytes = new byte[size];
                var pinnedHandle = GCHandle.Alloc(o, GCHandleType.Pinned);
                try
                {
                    // write the array out as a raw array of bytes
					Marshal.Copy(pinnedHandle.AddrOfPinnedObject(), bytes, 0, size);
                }
                finally
                {
                    pinnedHandle.Free();
                }
                return bytes;
            }

            // serializing binary serializable objects
            if (type.IsSerializable)
            {
				BinaryFormatter serializer = new BinaryFormatter();

				MemoryStream stream = new MemoryStream();
				serializer.Serialize(stream, o);
				return stream.ToArray();
			}

			// unknown type
			throw new ArgumentException();
		}
        
        /// <summary>
        /// Deserializes an object of a specific type, from the byte array
		/// passed.
		/// Returns null if (bytes == null || bytes.Length == 0).
        /// </summary>
        /// <exception cref="ArgumentException">
        /// Thrown if o is of such a type that it cannot be deserialzed.
        /// </exception>
        public static object Deserialize(byte[] bytes, Type type)
		{
			if (bytes == null || bytes.Length == 0)
				return null;

			if (!CanSerializeType(type))
			{
				throw new ArgumentException();
			}

			// yak, special case to avoid marshalling byte arrays
			if (type == typeof(byte[]))
			{
				return bytes.ToArray();
			}

			// deserializing a value type
			if (type.IsValueType)
			{
				var pinnedHandle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
				try
				{
					object result = Marshal.PtrToStructure(pinnedHandle.AddrOfPinnedObject(), type);
					return result;
				}
				finally
				{
					pinnedHandle.Free();
				}
			}

			// deserialising string
			if (type == typeof(string))
			{
				char[] array = Utils.GetArrayFromBytes<char>(bytes);
				return new string(array);
			}

			if (type.IsArray && type.GetElementType().IsValueType)
			{
				var array = Array.CreateInstance(type.GetElementType(), bytes.Length / GetElementSize(type.GetElementType()));
				var pinnedHandle = GCHandle.Alloc(array, GCHandleType.Pinned);
				try
				{
					Marshal.Copy(bytes, 0, pinnedHandle.AddrOfPinnedObject(), bytes.Length);
				}
				finally
				{
					pinnedHandle.Free();
				}
				return array;
			}

			// serializing binary serializable objects
			if (type.IsSerializable)
			{
				BinaryFormatter serializer = new BinaryFormatter();

                MemoryStream stream = new MemoryStream(bytes);
				return serializer.Deserialize(stream);
			}

			// unknown type
			throw new ArgumentException();
		}

		/// <summary>
		/// Size in bytes of one element of a value type array as laid out in
		/// managed memory.
		/// </summary>
		private static int GetElementSize(Type elementType)
		{
			if (elementType == typeof(char))
				return sizeof(char);
			if (elementType == typeof(bool))
				return sizeof(bool);
			return Marshal.SizeOf(elementType);
		}

		#region handshake commands

		/// <summary>
		/// This function takes a type and checks its interface to later build a
		/// DoHandshakeCommand out of it.
		/// Throws an ArgumentException if type.IsInterface is false.
		/// </summary>
		public static DoHandshakeCommand MakeHandshakeCommandForInterface(Type type)
		{
			if (!type.IsInterface)
				throw new ArgumentException();

			var descriptors = new List<DoHandshakeCommand.MethodDescriptor>();

			// taking all the methods of the interface
			foreach (MethodInfo method in type.GetMethods())
			{
				// taking methods parameters' types
				ParameterInfo[] parameters = method.GetParameters();
				var parameterTypes = new List<string>(parameters.Length);

				for (int j = 0; j < parameters.Length; ++j)
				{
					parameterTypes.Add(parameters[j].ParameterType.FullName);
				}

				descriptors.Add(new DoHandshakeCommand.MethodDescriptor(method.Name, method.ReturnType.FullName, parameterTypes));
			}

			return new DoHandshakeCommand(type.FullName, descriptors);
		}

		/// <summary>
		/// Checks that the handshake commands contain identical descriptions of
		/// the types defined.
		/// </summary>
		public static bool AreHandshakeCommandsSame(DoHandshakeCommand command1, DoHandshakeCommand command2)
		{
			// checks types themselves
			if (command1.TypeName != command2.TypeName)
				return false;

			// checks number of operations
			if (command1.MethodDescriptors.Count != command2.MethodDescriptors.Count)
				return false;

			// checks checks operations
			for (int j = 0; j < command2.MethodDescriptors.Count; ++j)
			{
				if (command1.MethodDescriptors[j].Name != command2.MethodDescriptors[j].Name)
					return false;
				if (command1.MethodDescriptors[j].ReturnTypeName != command2.MethodDescriptors[j].ReturnTypeName)
					return false;
				// checks parameters
				var p1 = command1.MethodDescriptors[j].ParametersTypeNames;
				var p2 = command2.MethodDescriptors[j].ParametersTypeNames;
				if (p1.Count != p2.Count)
					return false;
				for (int k = 0; k < p1.Count; ++k)
				{
					if (p1[k] != p2[k])
						return false;
				}
			}

			return true;
		}
		#endregion handshake commands
	}
}
