/*
 * Maps a material template name and variation to a fixed reflection value, and returns null when
 * the pair matches no known combination.
 */
namespace Priteza.JALRILIO.Tools
{
    /// <summary>
    /// Provides matrial helpers
    /// </summary>
    public class MaterialUtil
    {
        #region Methods

        /// <summary>
        /// Gets the reflection value corresponding to material template.
        /// </summary>
        /// <param name="templateName">Name of the template.</param>
        /// <param name="templateVariation">The template variation.</param>
        /// <returns></returns>
        public static float? GetReflectionCorrespondingToMaterialTemplate(string templateName, string templateVariation)
        {
            float? result = null;
            // Only the "TILE" template yields a value, and the string comparisons are exact and
            // case-sensitive. A null or empty variation gives 0.12. An unknown variation, or any
            // other template name, falls through every branch and keeps result null. For example
            // ("TILE", "TILE_GLOSSY") gives 0.25, while ("TILE", "tile_glossy") gives null.
            if (templateName == "TILE" && string.IsNullOrEmpty(templateVariation))
                result = 0.12f;
            else if (templateName == "TILE" && templateVariation == "TILE_MATTE")
                result = 0.08f;
            else if (templateName == "TILE" && templateVariation == "TILE_STRUCTURED")
                result = 0.08f;
            else if (templateName == "TILE" && templateVariation == "TILE_SEMI_MATTE")
                result = 0.12f;
            else if (templateName == "TILE" && templateVariation == "TILE_SEMI_POLISHED")
                result = 0.12f;
            else if (templateName == "TILE" && templateVariation == "TILE_POLISHED")
                result = 0.16f;
            else if (templateName == "TILE" && templateVariation == "TILE_GLOSSY")
                result = 0.25f;
            else if (templateName == "TILE" && templateVariation == "TILE_LAPPATO")
                result = 0.25f;
            else if (templateName == "TILE" && templateVariation == "TILE_GLAZED")
                result = 0.6f;
            else if (templateName == "TILE" && templateVariation == "TILE_METALLIC")
                result = 0.8f;
            else if (templateName == "TILE" && templateVariation == "TILE_METALLIC_POLISHED")
                result = 0.8f;
            else if (templateName == "TILE" && templateVariation == "TILE_METALLIC_MATTE")
                result = 0.8f;

            // A null return means no match. Callers must treat it as "no reflection known" rather
            // than as zero.
            return result;
        }
        #endregion Methods
    }
}
