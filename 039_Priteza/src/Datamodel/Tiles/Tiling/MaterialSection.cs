using System;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Util;
using Region = Priteza.Datamodel.Regions.Region;

namespace Priteza.Datamodel.Tiles.Tiling
{
    /// <summary>
    ///     Represents a section with bacground material
    /// </summary>
    [Serializable]
    public sealed class MaterialSection : WallTileBoardSection
    {
        /// <summary>
        ///     Constructs material section
        /// </summary>
        /// <param name="material">The referenced material</param>
        /// <param name="textureAngle">the angle to rotate texture</param>
        /// <exception cref="ArgumentNullException"><paramref name="material" /> is <b>null</b></exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="textureAngle" /> is <see cref="double.NaN" /></exception>
        public MaterialSection(RegionMaterial material, double textureAngle = 0)
        {
            if (material == null) throw new ArgumentNullException(nameof(material));
            if (double.IsNaN(textureAngle)) throw new ArgumentOutOfRangeException(nameof(textureAngle));
            Material = material;
            TextureAngle = textureAngle;
        }

        /// <summary>
        ///     Gets the material
        /// </summary>
        public RegionMaterial Material { get; set; }

        /// <summary>
        ///     Gets the texture angle
        /// </summary>
        public double TextureAngle { get; set; }

        /// <summary>
        /// Base properties must match first. A section of another type then fails in Equals, since
        /// the as-cast gives null.
        /// </summary>
        public override bool EqualsTo(WallTileBoardSection section)
        {
            if (!base.EqualsTo(section)) return false;

            return Equals(section as MaterialSection);
        }

        /// <summary>
        ///     Creates a region based on the section orientation
        /// </summary>
        /// <param name="orientation">The wall board orientation</param>
        /// <param name="reversedSurface"><b>true</b> when the surface is reversed</param>
        /// <returns><see cref="Region"/></returns>
        public override Region CreateRegion(WallBoardOrientation orientation, bool reversedSurface)
        {
            // The texture gets its own copy of the material, so later edits to the region do not
            // change the section's Material.
            var tR = new TexturedRegion(new RegionMaterial(Material.Copy()))
            {
                TextureSize = new SizeF(Material.TextureSize.Width, Material.TextureSize.Height)
            };
            // For texture orientation
            tR.UVTransform.Angle = TextureAngle + (reversedSurface ? Math.PI : 0);
            return tR;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(MaterialSection)) return false;
            return Equals((MaterialSection)obj);
        }

        /// <inheritdoc />
        public bool Equals(MaterialSection other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            // When either material is null, the materials are not compared and only the angle
            // decides.
            if (Material != null && other.Material != null && !Material.Equals(other.Material)) return false;
            // Angles within 1e-05 count as equal. Two equal sections may still differ in
            // GetHashCode, because that uses the exact double.
            if (Math.Abs(other.TextureAngle - TextureAngle) > 1e-05) return false;
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                return ((Material != null ? Material.GetHashCode() : 0) * 397) ^ TextureAngle.GetHashCode();
            }
        }

        /// <summary>
        ///     Gets the height of the section
        /// </summary>
        /// <param name="wallHeight">The fill height</param>
        /// <param name="orientation">The wall board orientation</param>
        /// <returns>The absolute height of the section</returns>
        public override double GetHeight(double wallHeight, WallBoardOrientation orientation)
        {
            double height = 0;

            // Wall treats AbsoluteHeight as a fraction of the wall height; for example, 0.5 on a
            // 2400 wall gives 1200. Fill takes the whole wall height. Any other type yields 0.
            switch (HeightType)
            {
                case WBSectionHeightType.Absolute:
                    height = AbsoluteHeight;
                    break;
                case WBSectionHeightType.Wall:
                    height = AbsoluteHeight * wallHeight;
                    break;
                case WBSectionHeightType.Fill:
                    height = wallHeight;
                    break;
            }

            return height;
        }

        /// <inheritdoc />
        public override WallTileBoardSection Clone()
        {
            // The clone shares the same Material reference rather than copying it.
            return new MaterialSection(Material, TextureAngle)
            {
                IsUnavailable = IsUnavailable,
                AbsoluteHeight = AbsoluteHeight,
                HeightType = HeightType
            };
        }

        /// <inheritdoc />
        public override void PerformFixup(WallBoardOrientation orientation)
        {

        }

        #region Serialization

        /// <summary>
        /// The keys read here must match those written in GetObjectData.
        /// </summary>
        private MaterialSection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            var ser = new SerializationInfoEx(info);
            Material = ser.GetValue<RegionMaterial>("Material");
            TextureAngle = ser.GetValue<double>("TextureAngle");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Material", Material);
            info.AddValue("TextureAngle", TextureAngle);
        }

        #endregion
    }
}
