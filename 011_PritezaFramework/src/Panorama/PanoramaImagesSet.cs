/*
 * Holds the six cube-face image streams of a panorama and handles them as one unit for rewinding,
 * measuring, cloning, writing out and disposal. The order back, bottom, front, left, right, top,
 * used by ToStreamsList, GetImagesLength and FromStreams, sets how faces are laid out when
 * CopyContent writes them and how a list of streams maps back to faces. The stereo subclass
 * appends six right-eye streams to that list, so its overrides and the inherited CopyContent work
 * on twelve streams. The ownStreams flag, fixed at construction, decides whether Dispose closes
 * the streams.
 */
using System;
using System.IO;
using Priteza.Framework.Util;
using System.Collections.Generic;
using System.Linq;

namespace Priteza.Framework.Panorama
{
    public class PanoramaImagesSet : IDisposable
    {
        public IClonableReadOnlyStream<Stream> Back;
        public IClonableReadOnlyStream<Stream> Front;
        public IClonableReadOnlyStream<Stream> Left;
        public IClonableReadOnlyStream<Stream> Right;
        public IClonableReadOnlyStream<Stream> Top;
        public IClonableReadOnlyStream<Stream> Bottom;

        /// <param name="ownStreams">If true, takes ownership of the streams.</param>
        public PanoramaImagesSet(IClonableReadOnlyStream<Stream> back, IClonableReadOnlyStream<Stream> bottom, IClonableReadOnlyStream<Stream> front, IClonableReadOnlyStream<Stream> left, IClonableReadOnlyStream<Stream> right, IClonableReadOnlyStream<Stream> top, bool ownStreams = true)
        {
            this.Back = back;
            this.Front = front;
            this.Left = left;
            this.Right = right;
            this.Top = top;
            this.Bottom = bottom;
            // Dispose checks this flag, so a set built with false leaves its streams open for
            // whoever passed them in.
            this.ownStreams = ownStreams;
        }

        /// <summary>
        /// Resets positions of all streams to zero.
        /// </summary>
        public virtual void ResetPositions()
        {
            Back.AsIoStream.Position = 0;
            Front.AsIoStream.Position = 0;
            Left.AsIoStream.Position = 0;
            Right.AsIoStream.Position = 0;
            Top.AsIoStream.Position = 0;
            Bottom.AsIoStream.Position = 0;
        }

        /// <summary>
        /// Gets lengths of all six streams.
        /// </summary>
        public virtual IList<int> GetImagesLength()
        {
            // Lengths follow the ToStreamsList order rather than the field order, and each is cast
            // to int, so every stream is expected to stay within int.MaxValue bytes.
            return new List<int>()
            {
                (int) Back.AsIoStream.Length,
                (int) Bottom.AsIoStream.Length,
                (int) Front.AsIoStream.Length,
                (int) Left.AsIoStream.Length,
                (int) Right.AsIoStream.Length,
                (int)Top.AsIoStream.Length
            };
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="from">Instance to copy from.</param>
        public PanoramaImagesSet(PanoramaImagesSet from)
            : this(from.Back.Clone(),
            from.Bottom.Clone(),
            from.Front.Clone(),
            from.Left.Clone(),
            from.Right.Clone(),
            from.Top.Clone())
        {

        }

        /// <summary>
        /// Goes through the copy constructor, which clones each face and leaves ownStreams at its
        /// default of true, so the copy disposes its own clones whatever the source's flag was.
        /// </summary>
        public virtual PanoramaImagesSet Clone()
        {
            return new PanoramaImagesSet(this);
        }

        /// <summary>
        /// Copies panorama content to panorama file.
        /// </summary>
        /// <param name="file">Panorama file to copy to.</param>
        internal virtual void CopyContent(Stream file)
        {
            // Every stream must start at position 0 so that its full content is copied; a face
            // read earlier and left at its end would otherwise add zero bytes without any error.
            if (ToStreamsList().Any(a => a.AsIoStream.Position != 0))
                throw new System.InvalidOperationException("Streams are not reset.");

            // ToStreamsList is virtual, so a stereo set writes all twelve streams back to back,
            // left-eye faces first; nothing separates them, so a reader needs the matching lengths
            // to split the data again.
            foreach (var item in ToStreamsList())
            {
                item.AsIoStream.CopyTo(file);
            }

            // Rewinds after copying so the same set can be copied or read again and passes the
            // position check on the next call.
            ResetPositions();
        }

        public static PanoramaImagesSet FromStreams(IEnumerable<IClonableReadOnlyStream<Stream>> streams)
        {
            // The first six entries map to back, bottom, front, left, right and top, as in
            // ToStreamsList; entries past six are ignored, fewer than six throw, and the result is
            // always a non-stereo set that owns the streams.
            var s = streams.ToList();

            return new PanoramaImagesSet(
                s[0],
                s[1],
                s[2],
                s[3],
                s[4],
                s[5]);
        }

        /// <summary>
        /// A new list is built on each call, so adding to or removing from it does not change the
        /// set.
        /// </summary>
        public virtual IList<IClonableReadOnlyStream<Stream>> ToStreamsList()
        {
            return new List<IClonableReadOnlyStream<Stream>>()
            {
                this.Back,
                this.Bottom,
                this.Front,
                this.Left,
                this.Right,
                this.Top
            };
        }

        /// <summary>
        /// The base set disposes only its six fields, and only when it owns them.
        /// </summary>
        public virtual void Dispose()
        {
            if (ownStreams)
            {
                this.Back.Dispose();
                this.Bottom.Dispose();
                this.Front.Dispose();
                this.Left.Dispose();
                this.Right.Dispose();
                this.Top.Dispose();
            }

        }

        /// <summary>
        /// Assigned only in the constructor, so ownership cannot change during the set's lifetime.
        /// </summary>
        protected readonly bool ownStreams;
    }

    /// <summary>
    /// Cube faces for both eyes. The base faces are the left eye; the right-eye faces follow in
    /// the same back, bottom, front, left, right, top order, which stored files rely on.
    /// </summary>
    public class StereoPanoramaImagesSet : PanoramaImagesSet
    {
        /// <summary>
        /// Right-eye faces; the left eye has no fields of its own and reuses the base fields.
        /// </summary>
        public IClonableReadOnlyStream<Stream> RightEyeBack;
        public IClonableReadOnlyStream<Stream> RightEyeFront;
        public IClonableReadOnlyStream<Stream> RightEyeLeft;
        public IClonableReadOnlyStream<Stream> RightEyeRight;
        public IClonableReadOnlyStream<Stream> RightEyeTop;
        public IClonableReadOnlyStream<Stream> RightEyeBottom;

        /// <param name="ownStreams">If true, takes ownership of the streams.</param>
        public StereoPanoramaImagesSet(IClonableReadOnlyStream<Stream> back, IClonableReadOnlyStream<Stream> bottom, IClonableReadOnlyStream<Stream> front, IClonableReadOnlyStream<Stream> left, IClonableReadOnlyStream<Stream> right, IClonableReadOnlyStream<Stream> top,
            IClonableReadOnlyStream<Stream> rightEyeBack, IClonableReadOnlyStream<Stream> rightEyeBottom, IClonableReadOnlyStream<Stream> rightEyeFront, IClonableReadOnlyStream<Stream> rightEyeLeft, IClonableReadOnlyStream<Stream> rightEyeRight, IClonableReadOnlyStream<Stream> rightEyeTop,
            bool ownStreams = true)
            : base(back, bottom, front, left, right, top, ownStreams)
        {
            this.RightEyeBack = rightEyeBack;
            this.RightEyeBottom = rightEyeBottom;
            this.RightEyeFront = rightEyeFront;
            this.RightEyeLeft = rightEyeLeft;
            this.RightEyeRight = rightEyeRight;
            this.RightEyeTop = rightEyeTop;
        }

        /// <summary>
        /// Aliases of the base fields, so setting Back also changes LeftEyeBack.
        /// </summary>
        public IClonableReadOnlyStream<Stream> LeftEyeBack { get { return Back; } }
        public IClonableReadOnlyStream<Stream> LeftEyeBottom { get { return Bottom; } }
        public IClonableReadOnlyStream<Stream> LeftEyeFront { get { return Front; } }
        public IClonableReadOnlyStream<Stream> LeftEyeLeft { get { return Left; } }
        public IClonableReadOnlyStream<Stream> LeftEyeRight { get { return Right; } }
        public IClonableReadOnlyStream<Stream> LeftEyeTop { get { return Top; } }

        /// <summary>
        /// Iterates the full twelve-stream list, so both eyes are rewound.
        /// </summary>
        public override void ResetPositions()
        {
            foreach (var item in ToStreamsList())
            {
                item.AsIoStream.Position = 0;
            }
        }

        /// <summary>
        /// Gives twelve lengths, left eye then right eye, in the same order CopyContent writes the
        /// streams.
        /// </summary>
        public override IList<int> GetImagesLength()
        {
            List<int> lengths = new List<int>();
            foreach (var item in ToStreamsList())
            {
                lengths.Add((int)item.AsIoStream.Length);
            }
            return lengths;
        }

        /// <summary>
        /// Clones all twelve faces; as in the base copy constructor, the new set owns its clones.
        /// </summary>
        public override PanoramaImagesSet Clone()
        {
            return new StereoPanoramaImagesSet(Back.Clone(), Bottom.Clone(), Front.Clone(), Left.Clone(), Right.Clone(), Top.Clone(),
                RightEyeBack.Clone(), RightEyeBottom.Clone(), RightEyeFront.Clone(), RightEyeLeft.Clone(), RightEyeRight.Clone(), RightEyeTop.Clone());
        }

        public override IList<IClonableReadOnlyStream<Stream>> ToStreamsList()
        {
            // Starts from the base order and appends the right eye in the same face order, so
            // index 6 is RightEyeBack and index 11 is RightEyeTop.
            List<IClonableReadOnlyStream<Stream>> list = new List<IClonableReadOnlyStream<Stream>>(base.ToStreamsList());
            list.Add(this.RightEyeBack);
            list.Add(this.RightEyeBottom);
            list.Add(this.RightEyeFront);
            list.Add(this.RightEyeLeft);
            list.Add(this.RightEyeRight);
            list.Add(this.RightEyeTop);
            return list;
        }

        /// <summary>
        /// Disposes all twelve streams when owned.
        /// </summary>
        public override void Dispose()
        {
            if (ownStreams)
            {
                foreach (var item in ToStreamsList())
                {
                    item.Dispose();
                }
            }
        }
    }
}
