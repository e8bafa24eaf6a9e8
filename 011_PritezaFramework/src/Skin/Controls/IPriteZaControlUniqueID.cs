namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// A control that carries an id of its own, which the user interaction analyser records
    /// instead of the control's name.
    /// </summary>
    public interface IPriteZaControlUniqueID
    {
        string PriteZaControlUniqueID { get; }
    }
}
