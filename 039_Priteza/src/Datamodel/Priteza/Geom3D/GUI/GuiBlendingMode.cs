/*
 * Overlap is explicitly 0; AlphaBlend and AlphaAdd follow implicitly as 1 and 2.
 */
namespace Priteza.Datamodel.Priteza.Geom3D.GUI
{
    #region GuiBlendingMode

    public enum GuiBlendingMode
    {
        Overlap = 0, //Ersetzen
        AlphaBlend, //Überblenden
        AlphaAdd //Aufsummieren
    };

    #endregion GuiBlendingMode
}
