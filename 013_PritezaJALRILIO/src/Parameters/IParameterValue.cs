namespace Priteza.JALRILIO.Parameters
{
    /// <summary>Value of a <see cref="Parameter"/>.</summary>
    public interface IParameterValue
    {
    }
}
