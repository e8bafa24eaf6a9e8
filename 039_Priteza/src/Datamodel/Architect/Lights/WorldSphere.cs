/*
 * Represents a sky drawn from a single sphere image, with all adjustable values kept in a separate
 * WorldSphereProperties object that the public properties forward to. Loading reads that object
 * when present and otherwise rebuilds it from individual flat entries with fallbacks. An optional
 * list of per-lighting-mode WorldSphereSettings is also read; after deserialization, each entry
 * whose lighting mode matches one in the owning document replaces that mode's sky with a new
 * sphere. Static helpers detect a folder holding a sphere image and resolve the texture path, and
 * cloning deep-copies the properties through the shared mapDict.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Lights.Environment;

namespace Priteza.Datamodel.Architect.Lights
{
    [Serializable]
    public class WorldSphere : Sky
    {
        public const string WORLD_SPHERE_FILE_NAME = "Sphere";
        /// <summary>
        /// Lists the extensions the sphere image may use; SPHERE_FILE_NAMES pairs each one with the
        /// fixed base name, and it is that array CanBeCreated matches against.
        /// </summary>
        public static string[] SPHERE_FILE_NAME_EXTENSIONS = { ".jpg", ".jpeg", ".exr", ".hdr" };
        public static string[] SPHERE_FILE_NAMES = { "Sphere.jpg", "Sphere.jpeg", "Sphere.exr", "Sphere.hdr" };
        /// <summary>
        /// Set only by the serialization constructor from the optional "m_settings" entry;
        /// OnDeserializedMethod does nothing while it is null.
        /// </summary>
        List<WorldSphereSettings> m_oldSettings;
        /// <summary>
        /// Backing object for all forwarded properties below; the CurrentProperties setter replaces
        /// it by reference.
        /// </summary>
        WorldSphereProperties m_currentProperties = new WorldSphereProperties();

        public WorldSphere(string name) : base(name)
        {
            SetDefaultValues();
        }

        protected WorldSphere(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            SerializationInfoEx serializationInfoEx = new SerializationInfoEx(info);
            // The properties entry is optional here, and a null result selects the flat-entry
            // branch below.
            this.m_currentProperties = serializationInfoEx.GetValue<WorldSphereProperties>(nameof(m_currentProperties), default(WorldSphereProperties));
            this.m_oldSettings = serializationInfoEx.GetValue<List<WorldSphereSettings>>("m_settings", (List<WorldSphereSettings>)null);
            // Flat entries are read into a fresh properties object. Every value except
            // HorizonHeight has a fallback; HorizonHeight is read with plain GetValue, which
            // throws when the entry is missing.
            if (this.m_currentProperties == null)
            {
                this.m_currentProperties = new WorldSphereProperties();
                this.YawAngle = serializationInfoEx.GetValue<float>("YawAngle", 0.0f);
                this.HorizonHeight = (float)info.GetValue(nameof(HorizonHeight), typeof(float));
                this.GroundColor = serializationInfoEx.GetValue<Color>("GroundColor", Color.Gray);
                this.HorizonBlur = serializationInfoEx.GetValue<float>("HorizonBlur", 2f);
                Saturation = serializationInfoEx.GetValue<float>("Saturation", 1f);
                RedBlueShift = serializationInfoEx.GetValue<float>("RedBlueShift", 0.0f);
                Brightness = serializationInfoEx.GetValue<float>("Brightness", 10);
                IsBrightnessSupported = serializationInfoEx.GetValue<bool>("IsBrightnessSupported", false);
                // DrawGround is assigned only when its entry exists; otherwise it keeps the value
                // held by the new properties object.
                if (serializationInfoEx.ContainsEntry("DrawGround"))
                    this.DrawGround = serializationInfoEx.GetValue<bool>("DrawGround");
                if (serializationInfoEx.ContainsEntry("HorizonBlur"))
                    this.HorizonBlur = serializationInfoEx.GetValue<float>("HorizonBlur");
            }
        }

        public bool UseTransparentSky
        {
            get => CurrentProperties.UseTransparentSky;
            set => CurrentProperties.UseTransparentSky = value;
        }

        public bool IsBrightnessSupported
        {
            get => CurrentProperties.IsBrightnessSupported;
            set => CurrentProperties.IsBrightnessSupported = value;
        }

        public float Brightness
        {
            get => CurrentProperties.Brightness;
            set => CurrentProperties.Brightness = value;
        }

        public float YawAngle
        {
            get => CurrentProperties.YawAngle;
            set => CurrentProperties.YawAngle = value;
        }

        public float HorizonHeight
        {
            get => CurrentProperties.HorizonHeight;
            set => CurrentProperties.HorizonHeight = value;
        }

        public bool DrawGround
        {
            get => CurrentProperties.DrawGround;
            set => CurrentProperties.DrawGround = value;
        }

        public Color GroundColor
        {
            get => CurrentProperties.GroundColor;
            set => CurrentProperties.GroundColor = value;
        }

        public float HorizonBlur
        {
            get => CurrentProperties.HorizonBlur;
            set => CurrentProperties.HorizonBlur = value;
        }

        public float Saturation
        {
            get => CurrentProperties.Saturation;
            set => CurrentProperties.Saturation = value;
        }

        public float RedBlueShift
        {
            get => CurrentProperties.RedBlueShift;
            set => CurrentProperties.RedBlueShift = value;
        }

        /// <summary>
        /// The setter stores the reference as is, so callers sharing the object see each other's
        /// edits, and the forwarded properties always act on whichever object is current.
        /// </summary>
        public WorldSphereProperties CurrentProperties
        {
            get => this.m_currentProperties;
            set => this.m_currentProperties = value;
        }

        void SetDefaultValues()
        {
            this.CurrentProperties.SetDefaultValues();
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Only the properties object is written; the settings list and the flat entries are
            // read on load but are not written here.
            info.AddValue(nameof(m_currentProperties), (object)this.m_currentProperties);
        }

        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // Needs both a settings list and an owning document whose lighting modes can be
            // matched.
            if(this.m_oldSettings == null || this.Document==null)
            {
                return;
            }
            foreach(LightingMode lightingMode in Document.LightingModes)
            {
                foreach(WorldSphereSettings settings in this.m_oldSettings)
                {
                    // A match installs a new sphere with the same name that shares the settings'
                    // properties object; the initializer overwrites the defaults set by the
                    // constructor, and when several entries match one mode, the last one wins.
                    if(settings.LightingMode.Equals(lightingMode))
                    {
                        lightingMode.Sky = new WorldSphere(Name) { CurrentProperties = settings.Properties };
                    }
                }
            }
        }

        public static bool CanBeCreated(string directory)
        {
            return CanBeCreated(directory, out _);
        }

        /// <summary>
        /// Returns false for a missing directory. Otherwise it scans the files for an exact name in
        /// SPHERE_FILE_NAMES using ordinary string equality, so "sphere.jpg" does not match. On
        /// success, fileFormat is the extension with its dot, for example ".hdr" for Sphere.hdr.
        /// With several matches, the first one returned by Directory.GetFiles decides; on failure,
        /// fileFormat stays empty.
        /// </summary>
        public static bool CanBeCreated(string directory, out string fileFormat)
        {
            fileFormat = string.Empty;
            if (!Directory.Exists(directory))
            {
                return false;
            }

            string[] files = Directory.GetFiles(directory);
            for (int i = 0; i < files.Length; i++)
            {
                if (SPHERE_FILE_NAMES.Contains(Path.GetFileName(files[i])))
                {
                    fileFormat = Path.GetExtension(files[i]);
                    return true;
                }
            }
            return false;
        }

        public override string GetPathToTextureImageFile(List<string> searchPathList)
        {
            // Passes the fixed base name rather than a full file name, leaving the helper to
            // decide which extension and which search path supply the file.
            return EnvironmentFileUtilities.GetPathToSingleEnvironmentTextureFile(searchPathList, WORLD_SPHERE_FILE_NAME);
        }

        private WorldSphere(WorldSphere worldSphere, IDictionary<DeepCloneable, DeepCloneable> mapDict)
                : base(worldSphere, mapDict)
        {
            // The properties are deep-cloned through mapDict, so the copy does not share them with
            // the source.
            this.m_currentProperties = (WorldSphereProperties)worldSphere.m_currentProperties.DeepClone(mapDict);
            this.Name = worldSphere.Name;
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // The sphere is detached from its document while copying and reattached afterwards;
            // the updater flag is raised for that span and cleared before returning.
            global::Priteza.Datamodel.Document.SelectionChangeUpdator.Blocked = true;
            Document.Document document = this.Document;
            if (Parent != null)
            {
                SetParent(null);
            }

            WorldSphere worldSphere = new WorldSphere(this, mapDict);
            if (document != null)
            {
                SetParent(document);
            }

            global::Priteza.Datamodel.Document.SelectionChangeUpdator.Blocked = false;
            return worldSphere;
        }

        public override int GetHashCode()
        {
            // Combines the base hash (name and, if attached, document) with the properties hash,
            // so changing any forwarded value changes the sphere's hash.
            return base.GetHashCode() * 23 + CurrentProperties.GetHashCode();
        }

        public override void ResetPropertiesToDefault()
        {
            // Resets the current properties object in place, so a settings entry sharing that
            // instance is reset as well.
            CurrentProperties.SetDefaultValues();
        }
    }

    [Serializable]
    public class WorldSphereProperties : DeepCloneable, ISerializable
    {
        public float Saturation { get; set; }
        public float HorizonHeight { get; set; }
        public float HorizonBlur { get; set; }
        public Color GroundColor { get; set; }
        public float RedBlueShift { get; set; }
        public float YawAngle { get; set; }
        public float Brightness { get; set; }
        public bool UseTransparentSky { get; set; }
        public bool DrawGround { get; set; }
        public bool IsBrightnessSupported { get; set; }

        /// <summary>
        /// Member-wise copy: all declared values are value types, so the copy holds its own values,
        /// but it bypasses the DeepCloneable path.
        /// </summary>
        public WorldSphereProperties Clone() => (WorldSphereProperties)MemberwiseClone();

        public WorldSphereProperties()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Used by the constructor and by WorldSphere.ResetPropertiesToDefault; the values match
        /// the fallbacks in WorldSphere's flat-entry load path, for example Color.Gray, a blur of 2
        /// and a brightness of 10.
        /// </summary>
        public void SetDefaultValues()
        {
            UseTransparentSky = false;
            YawAngle = 0;
            Saturation = 1;
            GroundColor = Color.Gray;
            HorizonBlur = 2;
            HorizonHeight = -0.5f;
            RedBlueShift = 0f;
            Brightness = 10f;
            IsBrightnessSupported = false;

        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes every value; DrawGround is keyed by its property name.
            info.AddValue("UseTransparentSky", UseTransparentSky);
            info.AddValue("YawAngle", YawAngle);
            info.AddValue("RedBlueShift", RedBlueShift);
            info.AddValue("Saturation", Saturation);
            info.AddValue("HorizonHeight", HorizonHeight);
            info.AddValue("HorizonBlur", HorizonBlur);
            info.AddValue("GroundColor", (object)GroundColor);
            info.AddValue("Brightness", Brightness);
            info.AddValue("IsBrightnessSupported", IsBrightnessSupported);
            info.AddValue(nameof(DrawGround), DrawGround);
        }

        protected WorldSphereProperties(SerializationInfo info, StreamingContext context)
        {
            // UseTransparentSky, YawAngle, Brightness, IsBrightnessSupported and DrawGround fall
            // back to defaults when absent; the other five entries are required and throw when
            // missing.
            SerializationInfoEx serializationInfoEx = new SerializationInfoEx(info);
            UseTransparentSky = serializationInfoEx.GetValue("UseTransparentSky", false);
            YawAngle = serializationInfoEx.GetValue("YawAngle", 0f);
            RedBlueShift = info.GetSingle("RedBlueShift");
            Saturation = info.GetSingle("Saturation");
            HorizonHeight = info.GetSingle("HorizonHeight");
            HorizonBlur = info.GetSingle("HorizonBlur");
            GroundColor = (Color)info.GetValue("GroundColor", typeof(Color));
            Brightness = serializationInfoEx.GetValue("Brightness", 10f);
            IsBrightnessSupported = serializationInfoEx.GetValue("IsBrightnessSupported", false);
            DrawGround = serializationInfoEx.GetValue(nameof(DrawGround), false);
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new WorldSphereProperties(this, mapDict);
        }

        protected WorldSphereProperties(WorldSphereProperties s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
                : base(s, mapDict)
        {
            // Copies each value by assignment; all are value types, so nothing is shared with the
            // source.
            UseTransparentSky = s.UseTransparentSky;
            YawAngle = s.YawAngle;
            RedBlueShift = s.RedBlueShift;
            Saturation = s.Saturation;
            HorizonHeight = s.HorizonHeight;
            HorizonBlur = s.HorizonBlur;
            GroundColor = s.GroundColor;
            Brightness = s.Brightness;
            IsBrightnessSupported = s.IsBrightnessSupported;
            DrawGround = s.DrawGround;
            IsBrightnessSupported = s.IsBrightnessSupported;
        }


        public override int GetHashCode()
        {
            // Folds the base hash and the ten values in a fixed order, multiplying by 23 before
            // each addition; overflow wraps in the default unchecked context, and reordering the
            // terms changes the result.
            return (((((((((base.GetHashCode() * 23 + GroundColor.GetHashCode()) * 23 +
                HorizonBlur.GetHashCode()) * 23 +
                HorizonHeight.GetHashCode()) * 23 +
                RedBlueShift.GetHashCode()) * 23 +
                Saturation.GetHashCode()) * 23 +
                Brightness.GetHashCode()) * 23 +
                IsBrightnessSupported.GetHashCode()) * 23 +
                YawAngle.GetHashCode()) * 23 +
                UseTransparentSky.GetHashCode()) * 23 +
                DrawGround.GetHashCode();
        }
    }

    [Serializable]
    public class WorldSphereSettings : DeepCloneable, ISerializable
    {
        LightingMode m_lightingMode;
        WorldSphereProperties m_properties;

        /// <summary>
        /// Both references are stored as given, without copying.
        /// </summary>
        public WorldSphereSettings(LightingMode mode, WorldSphereProperties properties)
        {
            this.LightingMode = mode;
            this.Properties = properties;
        }

        public LightingMode LightingMode
        {
            get => this.m_lightingMode;
            set => this.m_lightingMode = value;
        }

        public WorldSphereProperties Properties
        {
            get => this.m_properties;
            set => this.m_properties = value;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_lightingMode", (object)this.m_lightingMode);
            info.AddValue("m_properties", (object)this.m_properties);
        }

        protected WorldSphereSettings(SerializationInfo info, StreamingContext context)
        {
            // Both entries are required; reading them in the reverse of the write order makes no
            // difference, since lookup is by key.
            this.m_properties = (WorldSphereProperties)info.GetValue("m_properties", typeof(WorldSphereProperties));
            this.m_lightingMode = (LightingMode)info.GetValue("m_lightingMode", typeof(LightingMode));
        }

        protected override DeepCloneable DeepCloneHelper(
          IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new WorldSphereSettings(this, mapDict);
        }

        private WorldSphereSettings(
          WorldSphereSettings s,
          IDictionary<DeepCloneable, DeepCloneable> mapDict)
          : base(s, mapDict)
        {
            // Both members are deep-cloned through the same mapDict, so both must be non-null, or
            // the method call throws NullReferenceException.
            this.m_lightingMode = (LightingMode)s.m_lightingMode.DeepClone(mapDict);
            this.m_properties = (WorldSphereProperties)s.m_properties.DeepClone(mapDict);
        }
    }

}
