// Stand-in for SlimDX (SlimDX root namespace: results, configuration, exceptions, data streams):
// only the members that VeltaZa (017) calls. No native code is behind any of it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace SlimDX
{
    /// <summary>A result code of a call; negative codes are failures.</summary>
    public struct Result : IEquatable<Result>
    {
        private static Result s_last;

        public Result(int code)
        {
            this.Code = code;
        }

        public int Code { get; }

        public bool IsSuccess => this.Code >= 0;

        public bool IsFailure => this.Code < 0;

        /// <summary>The result of the last call made through this library on this machine.</summary>
        public static Result Last => s_last;

        internal static void SetLast(Result result)
        {
            s_last = result;
        }

        public bool Equals(Result other) => this.Code == other.Code;

        public override bool Equals(object obj) => obj is Result other && this.Equals(other);

        public override int GetHashCode() => this.Code;

        public static bool operator ==(Result left, Result right) => left.Code == right.Code;

        public static bool operator !=(Result left, Result right) => left.Code != right.Code;

        public override string ToString() => string.Format("0x{0:X8}", this.Code);
    }

    /// <summary>Generic result codes.</summary>
    public static class ResultCode
    {
        public static Result OutOfMemory => new Result(unchecked((int)0x8007000E));
    }

    [Flags]
    public enum ResultWatchFlags
    {
        AlwaysIgnore = 1,
    }

    /// <summary>Process-wide settings of the library.</summary>
    public static class Configuration
    {
        private static readonly Dictionary<int, ResultWatchFlags> s_watches = new Dictionary<int, ResultWatchFlags>();

        public static bool ThrowOnError { get; set; } = true;

        public static bool DetectDoubleDispose { get; set; }

        public static bool EnableObjectTracking { get; set; }

        public static void AddResultWatch(Result result, ResultWatchFlags flags)
        {
            s_watches[result.Code] = flags;
        }
    }

    /// <summary>Debugger event markers; with no graphics debugger attached they do nothing.</summary>
    public static class Performance
    {
        public static int BeginEvent(Color4 color, string name)
        {
            return 0;
        }

        public static int EndEvent()
        {
            return 0;
        }
    }

    public class SlimDXException : Exception
    {
        public SlimDXException(Result result)
            : this(result, "The call failed with result " + result + ".")
        {
        }

        public SlimDXException(Result result, string message)
            : base(message)
        {
            this.ResultCode = result;
            this.HResult = result.Code;
        }

        public Result ResultCode { get; }
    }

    /// <summary>A native object; the objects this stand-in could create are all tracked here.</summary>
    public abstract class ComObject : IDisposable
    {
        protected ComObject()
        {
            ObjectTable.Add(this);
        }

        public bool Disposed { get; private set; }

        /// <summary>Any object the caller attaches.</summary>
        public object Tag { get; set; }

        public virtual void Dispose()
        {
            if (!this.Disposed)
            {
                this.Disposed = true;
                ObjectTable.Remove(this);
            }
        }
    }

    /// <summary>The live native objects, oldest first.</summary>
    public static class ObjectTable
    {
        private static readonly List<ComObject> s_objects = new List<ComObject>();

        public static System.Collections.ObjectModel.ReadOnlyCollection<ComObject> Objects => s_objects.AsReadOnly();

        internal static void Add(ComObject comObject)
        {
            if (Configuration.EnableObjectTracking)
            {
                s_objects.Add(comObject);
            }
        }

        internal static void Remove(ComObject comObject)
        {
            s_objects.Remove(comObject);
        }
    }

    /// <summary>A readable and writable stream over a block of memory.</summary>
    public class DataStream : Stream
    {
        private readonly MemoryStream m_stream;

        public DataStream(long sizeInBytes, bool canRead, bool canWrite)
        {
            this.m_stream = new MemoryStream(new byte[sizeInBytes], 0, (int)sizeInBytes, canWrite, true);
        }

        /// <summary>A stream over part of an array, whose writes land in the array (the plain device's locked buffers).</summary>
        internal DataStream(byte[] data, int offset, int count)
        {
            this.m_stream = new MemoryStream(data, offset, count, true, true);
        }

        public DataStream(byte[] data)
        {
            this.m_stream = new MemoryStream(data, 0, data.Length, true, true);
        }

        public override bool CanRead => this.m_stream.CanRead;

        public override bool CanSeek => this.m_stream.CanSeek;

        public override bool CanWrite => this.m_stream.CanWrite;

        public override long Length => this.m_stream.Length;

        public override long Position
        {
            get { return this.m_stream.Position; }
            set { this.m_stream.Position = value; }
        }

        public override void Flush()
        {
        }

        public override int Read(byte[] buffer, int offset, int count) => this.m_stream.Read(buffer, offset, count);

        public override long Seek(long offset, SeekOrigin origin) => this.m_stream.Seek(offset, origin);

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count) => this.m_stream.Write(buffer, offset, count);

        /// <summary>Reads one element of T from the current position.</summary>
        public T Read<T>() where T : struct
        {
            return this.ReadRange<T>(1)[0];
        }

        /// <summary>Reads count elements of T from the current position.</summary>
        public T[] ReadRange<T>(int count) where T : struct
        {
            var result = new T[count];
            this.ReadRange(result, 0, count);
            return result;
        }

        /// <summary>Reads count elements of T into buffer from index offset on; returns the number read.</summary>
        public int ReadRange<T>(T[] buffer, int offset, int count) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            var bytes = new byte[count * size];
            int read = this.m_stream.Read(bytes, 0, bytes.Length);
            int elements = read / size;
            var handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                Marshal.Copy(bytes, 0, handle.AddrOfPinnedObject() + offset * size, elements * size);
            }
            finally
            {
                handle.Free();
            }
            return elements;
        }

        /// <summary>Writes all elements of data at the current position.</summary>
        public void WriteRange<T>(T[] data) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            var bytes = new byte[data.Length * size];
            var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                Marshal.Copy(handle.AddrOfPinnedObject(), bytes, 0, bytes.Length);
            }
            finally
            {
                handle.Free();
            }
            this.m_stream.Write(bytes, 0, bytes.Length);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.m_stream.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>A locked rectangle: its row pitch and the stream over its bytes.</summary>
    public class DataRectangle
    {
        public DataRectangle(int pitch, DataStream data)
        {
            this.Pitch = pitch;
            this.Data = data;
        }

        public int Pitch { get; }

        public DataStream Data { get; }
    }
}
