namespace Priteza.JALRILIO.Assets
{
    /// <summary>Asset record types</summary>
    public enum AssetRecordTypes
    {
        /// <summary>Unknown resource type</summary>
        Unknown = 0,

        /// <summary>Texture resource</summary>
        Texture = 10,

        /// <summary>Texture HDR resource</summary>
        TextureHDR = 20,

        /// <summary>Mesh resource</summary>
        Mesh = 30,

        /// <summary>Font record type</summary>
        Font = 40,

        /// <summary>Lines</summary>
        Lines = 50
    }
}
