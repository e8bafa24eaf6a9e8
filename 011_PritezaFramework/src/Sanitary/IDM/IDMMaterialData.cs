/*
 * Carries a render material together with its texture rotation, texture width and height and an
 * extra offset, plus the IDMMaterial it came from when a lookup resolved one.
 */
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Framework.Sanitary.IDM
{
    public class IDMMaterialData
    {
        public IDMMaterialData(Material material, double textureAllignment, uint textureWidth, uint textureHeight, double textureOffset = 0)
        {
            Material = material;

            // Rotation in radians; the builder passes 0 or a quarter turn.
            TextureAllignment = textureAllignment;

            TextureWidth = textureWidth;

            TextureHeight = textureHeight;

            TextureOffset = textureOffset;
        }

        public Material Material { get; }

        public double TextureAllignment { get; set; }

        public uint TextureWidth { get; private set; }

        public uint TextureHeight { get; private set; }

        /// <summary>
        /// The builder passes no offset, so it stays 0 unless it is set later.
        /// </summary>
        public double TextureOffset { get; set; }

        public void SetTextureWidth(uint w)
        {
            this.TextureWidth = w;
        }

        public void SetTextureHeight(uint h)
        {
            this.TextureHeight = h;
        }

        public IDMMaterial IDMMaterial { get; set; }

        /// <summary>
        /// Creates a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IDMMaterialData"/> instance with the same material and texture properties.</returns>
        public IDMMaterialData Copy()
        {
            // The copy shares the same Material instance and leaves IDMMaterial unset.
            return new IDMMaterialData(this.Material, this.TextureAllignment, this.TextureWidth, this.TextureHeight, this.TextureOffset);
        }
    }
}
