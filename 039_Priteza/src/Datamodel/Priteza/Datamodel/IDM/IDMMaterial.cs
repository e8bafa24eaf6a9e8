/*
 * Serializable material option definition whose ID is its MATERIAL_NO, holding color, texture file
 * and size, tiling, masking, transparency and lighting values. TEXTURE_DELIVERED_ORIENTATION is
 * computed for one brand from the texture file name through IsNicheTexture, and is stored for all
 * others. Assign copies appearance data from another material, Clone copies it through
 * SerializationCloner, and ToString builds a one-line label.
 */
using System;
using System.Drawing;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMMaterial : IDMOptionDefinition
    {
        private string m_TEXTURE_DELIVERED_ORIENTATION;

        public override string OptionType
        {
            get
            {
                return "Material";
            }
        }

        public override string ID
        {
            get { return this.MATERIAL_NO; }
        }


        /// <summary>
        /// Defaults to 1 rather than null for new instances.
        /// </summary>
        public float? MAPPING_SCALE { get; set; } = 1;


        public string MATERIAL_NO { get; set; }

        public Color Color { get; set; }

        public string TextureFileName { get; set; }

        public uint REAL_MEASUREMENT_X { get; set; }


        public uint REAL_MEASUREMENT_Y { get; set; }

        public uint TEXTURE_TILE { get; set; }


        public int MASKING { get; set; }

        public uint TRANSPARENCY { get; set; }


        public string BrandID { get; set; }

        public uint? CALC_MAPPING_ALGORITM { get; set; }


        /// <summary>
        /// When BrandID contains the brand substring tested below, compared in lower case, the
        /// stored value is ignored and the result is V, or H for a niche texture name; for any
        /// other or null BrandID the stored value is returned, which is null if it was never set.
        /// </summary>
        public string TEXTURE_DELIVERED_ORIENTATION
        {
            get
            {
                if (this.BrandID != null && this.BrandID.ToLower().Contains("burger"))
                {
                    string orirntation = "V";

                    if (IsNicheTexture(TextureFileName) == true)
                        orirntation = "H";

                    return orirntation;
                }

                return m_TEXTURE_DELIVERED_ORIENTATION;
            }
            set
            {
                m_TEXTURE_DELIVERED_ORIENTATION = value;
            }
        }

        /// <summary>
        /// True only for names that start with an uppercase N, are longer than two characters and
        /// have a digit as their second character: N1A passes, while N1 and n1A do not.
        /// </summary>
        public static bool IsNicheTexture(string textureName)
        {
            if (!string.IsNullOrEmpty(textureName))
            {
                if (textureName.StartsWith("N"))
                {
                    if (textureName.Length > 2 && textureName[1].ToString().All(char.IsDigit))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public float? Reflectivity { get; set; }
        public float? Glossiness { get; set; }

        public string MATERIAL_NAME { get; set; }

        /// <summary>
        /// MATERIAL_NO, MAPPING_SCALE and CALC_MAPPING_ALGORITM are not copied. Orientation is read
        /// through the source's getter, so a brand-computed V or H becomes this material's stored
        /// value.
        /// </summary>
        public void Assign(IDMMaterial material)
        {
            this.TextureFileName = material.TextureFileName;
            this.REAL_MEASUREMENT_X = material.REAL_MEASUREMENT_X;
            this.REAL_MEASUREMENT_Y = material.REAL_MEASUREMENT_Y;
            this.TEXTURE_TILE = material.TEXTURE_TILE;
            this.Color = material.Color;
            this.MASKING = material.MASKING;
            this.m_TEXTURE_DELIVERED_ORIENTATION = material.TEXTURE_DELIVERED_ORIENTATION;
            this.TRANSPARENCY = material.TRANSPARENCY;
            this.BrandID = material.BrandID;
            this.Reflectivity = material.Reflectivity;
            this.Glossiness = material.Glossiness;
            this.MATERIAL_NAME = material.MATERIAL_NAME;
        }

        public IDMMaterial Clone()
        {
            return SerializationCloner.SerializationClone(this);
        }



        /// <summary>
        /// With a MATERIAL_NAME, the label is number; name, followed by the texture in parentheses
        /// or else by Color's own string form; without a name, it is number; texture; R, G, B,
        /// where the RGB part is blank for an empty Color.
        /// </summary>
        public override string ToString()
        {
            string color = "";

            if (Color.IsEmpty == false)
            {
                color = this.Color.R + ", " + Color.G + ", " + Color.B;
            }

            string value = this.MATERIAL_NO;

            if (!string.IsNullOrEmpty(MATERIAL_NAME))
            {
                value += "; " + MATERIAL_NAME;
                if (!string.IsNullOrEmpty(this.TextureFileName))
                {
                    value += "; (" + this.TextureFileName + ")";
                }
                else if (!string.IsNullOrEmpty(color))
                {
                    value += this.Color;
                }
                return value;
            }


            return value + "; " + this.TextureFileName + "; " + color;
        }
    }
}
