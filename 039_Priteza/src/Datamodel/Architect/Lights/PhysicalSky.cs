/*
 * Defines a sky whose look comes entirely from one PhysicalSkyProperties object: every shading
 * property on the class reads and writes through to it, so replacing Properties swaps all values
 * at once. Serialization writes the base Sky data plus that single properties object. Reading also
 * accepts an optional "m_settings" list of per-lighting-mode settings. After deserialization, each
 * entry becomes a separate PhysicalSky assigned to the matching lighting mode of the owning
 * document. Cloning detaches the sky from its document while the deep copy is built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Architect.Lights
{
    [Serializable]
    public class PhysicalSky : Sky
    {
        /// <summary>
        /// Passed to the base constructor, and used as the fallback Name when a serialized sky
        /// carries no "Name" entry.
        /// </summary>
        public const string UNIQUE_NAME = "PhysicalSky";
        /// <summary>
        /// Filled only by the serialization constructor from the optional "m_settings" entry and
        /// null otherwise, in which case OnDeserializedMethod does nothing.
        /// </summary>
        List<PhysicalSkySettings> m_oldSettings;
        /// <summary>
        /// Backing store for every forwarded property below; it starts with the defaults applied by
        /// the PhysicalSkyProperties constructor.
        /// </summary>
        PhysicalSkyProperties m_skyProperties = new PhysicalSkyProperties();

        public PhysicalSky() : base(UNIQUE_NAME)
        {
        }

        public float Multiplier
        {
            get => m_skyProperties.Multiplier;
            set => m_skyProperties.Multiplier= value;
        } 

        public Color RgbUnitConversion
        {
            get => m_skyProperties.RgbUnitConversion;
            set => m_skyProperties.RgbUnitConversion= value;
        }


        public float Haze
        {
            get => m_skyProperties.Haze;
            set => m_skyProperties.Haze=value;
        } 

        public float RedBlueShift
        {
            get => m_skyProperties.RedBlueShift;
            set => m_skyProperties.RedBlueShift=value;
        } 

        public float Saturation
        {
            get => m_skyProperties.Saturation;
            set => m_skyProperties.Saturation=value;
        } 

        public float HorizonHeight
        {
            get => m_skyProperties.HorizonHeight;
            set => m_skyProperties.HorizonHeight=value;
        } 

        public float HorizonBlur
        {
            get => m_skyProperties.HorizonBlur;
            set => m_skyProperties.HorizonBlur=value;
        } 

        public Color GroundColor
        {
            get => m_skyProperties.GroundColor;
            set => m_skyProperties.GroundColor=value;
        } 

        public Color NightColor
        {
            get => m_skyProperties.NightColor;
            set => m_skyProperties.NightColor=value;
        } 

        public float SunDiskIntensity
        {
            get => m_skyProperties.SunDiskIntensity;
            set => m_skyProperties.SunDiskIntensity=value;
        } 

        public float SunDiskScale
        {
            get => m_skyProperties.SunDiskScale;
            set => m_skyProperties.SunDiskScale=value;
        }

        public float SunGlowIntensity
        {
            get => m_skyProperties.SunGlowIntensity;
            set => m_skyProperties.SunGlowIntensity=value;
        }

        /// <summary>
        /// The setter stores the given reference without copying, so the caller and this sky share
        /// one properties object and later edits through either are seen by both.
        /// </summary>
        public PhysicalSkyProperties Properties
        {
            get => m_skyProperties;
            set => this.m_skyProperties = value;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Only the properties object is written here; the settings list read on load is not
            // written back.
            info.AddValue("m_skyProperties", (object)this.m_skyProperties);
        }

        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // There is nothing to distribute when no settings were read or when the sky has no
            // document whose lighting modes could be matched.
            if (this.m_oldSettings == null || this.Document == null)
            {
                return;
            }
            foreach (LightingMode lightingMode in this.Document.LightingModes)
            {
                foreach (PhysicalSkySettings settings in this.m_oldSettings)
                {
                    // Each match replaces that mode's sky with a fresh PhysicalSky that shares the
                    // settings' properties object; if several entries match the same mode, the
                    // last one in the list wins.
                    if (settings.LightingMode.Equals(lightingMode))
                    {
                        lightingMode.Sky = new PhysicalSky { Properties = settings.SkyProperties };
                    }
                }
            }
        }

        protected PhysicalSky(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            SerializationInfoEx serializationInfoEx = new SerializationInfoEx(info);
            // The properties entry is required: SerializationInfo.GetValue throws
            // SerializationException when it is absent.
            this.m_skyProperties = (PhysicalSkyProperties)info.GetValue("m_skyProperties", typeof(PhysicalSkyProperties));
            // The settings list is optional and falls back to null through SerializationInfoEx.
            this.m_oldSettings = 
                serializationInfoEx.GetValue("m_settings" , 
                (List<PhysicalSkySettings>)null);
            // The base constructor reads Name with an empty-string fallback; this restores the
            // fixed name when the entry is missing altogether.
            if (!serializationInfoEx.ContainsEntry("Name"))
            {
                this.Name = UNIQUE_NAME;
            }
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // The updater flag stays raised while the parent is switched and the copy is built,
            // and is cleared just before returning.
            global::Priteza.Datamodel.Document.SelectionChangeUpdator.Blocked = true;
            Document.Document document = this.Document;
            // The sky is detached so the copy is built from a parentless source, then reattached
            // to the same document; a sky that had no document stays parentless.
            if (Parent != null)
            {
                SetParent(null);
            }

            PhysicalSky physicalSky = new PhysicalSky(this, mapDict);
            if (document != null)
            {
                SetParent(document);
            }

            global::Priteza.Datamodel.Document.SelectionChangeUpdator.Blocked = false;
            return physicalSky;
        }

        private PhysicalSky(PhysicalSky physicalSky, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(physicalSky, mapDict)
        {
            // The properties are deep-cloned through the same mapDict, so unlike the Properties
            // setter, the copy does not share them with the source.
            this.m_skyProperties = (PhysicalSkyProperties)physicalSky.m_skyProperties.DeepClone(mapDict);
            this.Name = physicalSky.Name;
        }

        public override int GetHashCode()
        {
            // Combines the base hash (name and document) with the properties hash; for example,
            // base 5 and properties 7 give 5 * 23 + 7 = 122.
            return base.GetHashCode() * 23 + m_skyProperties.GetHashCode();
        }

        public override void ResetPropertiesToDefault()
        {
            // Resets the current properties object in place, so any other holder of the same
            // instance sees the defaults too.
            Properties.SetDefaultValues();
        }
    }
}
