namespace VeltaZa.Exporter
{
    /// <summary>
    /// The geometry a reflection probe stands for, such as <see cref="ReflectionProbeAabbProxy"/>.
    /// A proxy is part of the probe's identity, so its type must be marked
    /// <see cref="System.ComponentModel.ImmutableObjectAttribute"/> (the probe checks this).
    /// </summary>
    public interface IReflectionProbeGeometryProxy
    {
    }
}
