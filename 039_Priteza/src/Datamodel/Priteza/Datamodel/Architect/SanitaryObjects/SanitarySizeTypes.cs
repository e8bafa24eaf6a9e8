namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// Defines the <see cref="SanitarySizeTypes" />
    /// </summary>
    public enum SanitarySizeTypes
    {
        /// <summary>
        /// Defines the Width
        /// </summary>
        Width,

        /// <summary>
        /// Defines the Thickness
        /// </summary>
        Thickness,

        /// <summary>
        /// Defines the Height
        /// </summary>
        Height,

        // Names the sanitary browser uses for the members above; the depth is the carcase thickness.
        Widths = Width,
        Heights = Height,
        Depths = Thickness,
        Depth = Thickness,
        CLOSET_WIDTH = Width,
        CLOSET_DEPTH = Thickness,
        // Used for the height ranges.
        OVERSIZE = Height,
    }

    /// <summary>
    /// Defines the <see cref="SizeFormats" />
    /// </summary>
    public enum SizeFormats
    {
        /// <summary>
        /// Defines the Width
        /// </summary>
        Width,

        /// <summary>
        /// Defines the Thickness
        /// </summary>
        Thickness,

        /// <summary>
        /// Defines the Height
        /// </summary>
        Height,

        /// <summary>
        /// Defines the WidthThickness
        /// </summary>
        WidthThickness,

        /// <summary>
        /// Defines the WidthHeight
        /// </summary>
        WidthHeight,

        /// <summary>
        /// Defines the ThicknessHeight
        /// </summary>
        ThicknessHeight,

        /// <summary>
        /// Defines the WidthThicknessHeight
        /// </summary>
        WidthThicknessHeight,

        Unspecified,
        DN,
        LargeLetter,
        MidiFrame,
        SSSection
    }
}
