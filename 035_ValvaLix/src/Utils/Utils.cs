/*
 * Reads and writes Float3 and Float4 as consecutive single-precision floats, and converts
 * unmanaged values and arrays to and from their raw memory bytes. The GetBytes overloads pair with
 * GetArrayFromBytes and GetStructFromBytes for round trips of the same T.
 */
using System;
using System.IO;
using GalmeRel;

namespace Priteza.Utils
{
    /// <summary>
    /// Binary helpers of the scene stream: vectors as consecutive floats, structs and arrays of
    /// value types as their raw memory bytes.
    /// </summary>
    public static class Utils
    {
        public static Float3 ReadFloat3(BinaryReader reader)
        {
            // Components are read in X, Y, Z order, 12 bytes in all, matching the order Write
            // uses.
            float x = reader.ReadSingle();
            float y = reader.ReadSingle();
            float z = reader.ReadSingle();
            return new Float3(x, y, z);
        }

        public static Float4 ReadFloat4(BinaryReader reader)
        {
            float x = reader.ReadSingle();
            float y = reader.ReadSingle();
            float z = reader.ReadSingle();
            float w = reader.ReadSingle();
            return new Float4(x, y, z, w);
        }

        public static void Write(Float3 value, BinaryWriter writer)
        {
            // The order must stay in step with ReadFloat3, or a round trip swaps components.
            writer.Write(value.X);
            writer.Write(value.Y);
            writer.Write(value.Z);
        }

        public static void Write(Float4 value, BinaryWriter writer)
        {
            // Writes 16 bytes in X, Y, Z, W order, the order ReadFloat4 expects.
            writer.Write(value.X);
            writer.Write(value.Y);
            writer.Write(value.Z);
            writer.Write(value.W);
        }

        public static unsafe byte[] GetBytes<T>(T[] array) where T : unmanaged
        {
            // The size is element size times count: three ints give 12 bytes, and an empty array
            // gives an empty result.
            var bytes = new byte[sizeof(T) * array.Length];
            fixed (T* source = array)
            fixed (byte* target = bytes)
                Buffer.MemoryCopy(source, target, bytes.Length, bytes.Length);
            return bytes;
        }

        public static unsafe byte[] GetBytes<T>(T value) where T : unmanaged
        {
            // Copies from the address of the parameter's local copy, so the caller's variable is
            // not pinned.
            var bytes = new byte[sizeof(T)];
            fixed (byte* target = bytes)
                Buffer.MemoryCopy(&value, target, bytes.Length, bytes.Length);
            return bytes;
        }

        public static unsafe T[] GetArrayFromBytes<T>(byte[] bytes) where T : unmanaged
        {
            // Integer division drops trailing bytes: 10 bytes with a 4-byte T give 2 elements, and
            // the last 2 bytes are ignored.
            var array = new T[bytes.Length / sizeof(T)];
            fixed (byte* source = bytes)
            fixed (T* target = array)
                Buffer.MemoryCopy(source, target, array.Length * sizeof(T), array.Length * sizeof(T));
            return array;
        }

        /// <summary>
        /// A shorter byte array leaves the remaining fields zero.
        /// </summary>
        public static unsafe T GetStructFromBytes<T>(byte[] bytes) where T : unmanaged
        {
            var value = default(T);
            fixed (byte* source = bytes)
                Buffer.MemoryCopy(source, &value, sizeof(T), Math.Min(bytes.Length, sizeof(T)));
            return value;
        }
    }
}
