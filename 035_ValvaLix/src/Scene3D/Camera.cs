/*
 * Describes a render camera as a scene item: resolution, focal length, aperture, pixel offsets,
 * panorama mode, a crop window, focus distance and blur radius, plus nested tonemapping settings
 * and an optional environment link. SceneItem.Write emits the id and attribute set, then WriteImpl
 * appends these fields in a fixed order that ReadImpl consumes in exactly the same order, so any
 * field added, removed or reordered must change both methods together. The environment is stored
 * only as a reference behind a presence flag, and GetDependencies reports it so it is streamed
 * along with the camera.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Rectangle = System.Drawing.Rectangle;
using System.IO;
using GalmeRel;

namespace ValvaLix.Scene3D
{
    public class Camera : SceneItem
    {
        #region Construction

        /// <summary>
        /// Creates the tonemapping block up front so ReadImpl can fill it in place with
        /// Tonemapping.Read instead of replacing it.
        /// </summary>
        public Camera()
        {
            Tonemapping = new TonemappingOptions();
        }

        #endregion

        /// <summary>
        /// Plain group of tonemapping values; all seven fields are value types, so Clone's
        /// memberwise copy is fully independent of the source.
        /// </summary>
        public class TonemappingOptions
        {
            /// <summary>
            /// Writes Enabled as a boolean followed by the six floats; Read expects exactly this
            /// sequence, so keep the two in step.
            /// </summary>
            public void Write(BinaryWriter writer)
            {
                writer.Write(Enabled);
                writer.Write(Cm2Factor);
                writer.Write(CrushBlacks);
                writer.Write(BurnHighlights);
                writer.Write(Saturation);
                writer.Write(Gamma);
                writer.Write(FilmIso);
            }

            public void Read(BinaryReader reader)
            {
                Enabled = reader.ReadBoolean();
                Cm2Factor = reader.ReadSingle();
                CrushBlacks = reader.ReadSingle();
                BurnHighlights = reader.ReadSingle();
                Saturation = reader.ReadSingle();
                Gamma = reader.ReadSingle();
                FilmIso = reader.ReadSingle();
            }

            public TonemappingOptions Clone()
            {
                return (TonemappingOptions)this.MemberwiseClone();
            }

            /// <summary>
            /// Copies the same seven fields into this existing object, unlike Clone, which makes a
            /// new one; anything holding a reference to this instance sees the new values.
            /// </summary>
            public void Assign(TonemappingOptions options)
            {
                Enabled = options.Enabled;
                Cm2Factor = options.Cm2Factor;
                CrushBlacks = options.CrushBlacks;
                BurnHighlights = options.BurnHighlights;
                Saturation = options.Saturation;
                Gamma = options.Gamma;
                FilmIso = options.FilmIso;
            }

            public bool Enabled;
            public float Cm2Factor;
            public float CrushBlacks;
            public float BurnHighlights;
            public float Saturation;
            public float Gamma;
            public float FilmIso;
        }

        protected override void ReadImpl(SceneItemReader reader)
        {
            ResolutionX = reader.ReadInt32();
            ResolutionY = reader.ReadInt32();
            Focal = reader.ReadSingle();
            Aperture = reader.ReadSingle();
            OffsetX = reader.ReadInt32();
            OffsetY = reader.ReadInt32();
            PanoramaMode = (CameraPanoramaMode)reader.ReadInt32();

            Tonemapping.Read(reader);

            // A false flag leaves Environment as it was instead of clearing it.
            bool hasEnv = reader.ReadBoolean();
            if (hasEnv)
                Environment = (Environment)reader.GetReadSceneItem();

            int xx = reader.ReadInt32();
            int yy = reader.ReadInt32();
            int ww = reader.ReadInt32();
            int hh = reader.ReadInt32();

            // The window is stored as four ints, X, Y, Width and Height, so the rectangle comes
            // back with the same size, not recomputed from corners.
            Window = new Rectangle(xx, yy, ww, hh);

            FocusDistance = reader.ReadDouble();
            BlurRadius = reader.ReadDouble();
        }

        protected override void WriteImpl(SceneItemWriter writer)
        {
            writer.Write(ResolutionX);
            writer.Write(ResolutionY);
            writer.Write(Focal);
            writer.Write(Aperture);
            writer.Write(OffsetX);
            writer.Write(OffsetY);
            writer.Write((int)PanoramaMode);

            Tonemapping.Write(writer);

            if (Environment != null)
            {
                writer.Write(true);
                writer.WriteSceneItemId(Environment);
            }
            else
            {
                writer.Write(false);
            }

            writer.Write(Window.X);
            writer.Write(Window.Y);
            writer.Write(Window.Width);
            writer.Write(Window.Height);
            writer.Write(FocusDistance);
            writer.Write(BlurRadius);
        }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.Camera; }
        }

        public override List<SceneItem> GetDependencies()
        {
            var dependencies = base.GetDependencies();
            if (Environment != null)
                dependencies.Add(Environment);
            return dependencies;
        }

        #region Public Properties

        public Environment Environment { get; set; }
        public int ResolutionX { get; set; }
        public int ResolutionY { get; set; }
        public float Focal { get; set; }
        public float Aperture { get; set; }
        public int OffsetY { get; set; }
        public int OffsetX { get; set; }
        public CameraPanoramaMode PanoramaMode { get; set; }
        public TonemappingOptions Tonemapping { get; set; }
        /// <summary>
        /// True when Focal is positive or negative infinity; any finite focal value, including
        /// zero, counts as perspective.
        /// </summary>
        public bool IsOrthographic { get { return float.IsInfinity(Focal); } }
        public float Aspect
        {
            get
            {
                // Float division of the two resolutions, for example 1920 / 1080 gives about
                // 1.778; a zero ResolutionY yields infinity or NaN rather than an exception.
                return (float)ResolutionX / ResolutionY;
            }
        }
        public Rectangle Window { get; set; }
        public double BlurRadius { get; set; }
        public double FocusDistance { get; set; }

        #endregion
    }
}
