/*
 * Declares string identifiers for tool types; each field's value matches its own name.
 */
namespace Priteza.Framework.Diagnostics.Analyser
{
    public class PriteZaToolTypeIds
    {
        public PriteZaToolTypeIds() { }

        /// <summary>
        /// Static but not readonly, so any code can reassign it.
        /// </summary>
        public static string VIEW3D_CREATE_PLACE_SANITARY = "VIEW3D_CREATE_PLACE_SANITARY";
        public static string VIEW3D_CREATE_PLACE_MURAL = "VIEW3D_CREATE_PLACE_MURAL";

    }

}
