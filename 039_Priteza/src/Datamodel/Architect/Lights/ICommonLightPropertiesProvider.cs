/*
 * Contract for reading and editing the settings a light shares, such as color, intensity, radius,
 * shadows, sampling, an IES map and colour temperature, plus its ID and global connector.
 */
using System.Drawing;
using Priteza.Datamodel.Architect.Connectors;

namespace Priteza.Datamodel.Architect.Lights
{
    public interface ICommonLightPropertiesProvider
    {
        int InternalID { get; }
        AbstractConnector GlobalConnector { get; }
        Color Color { get; set; }
        double IntensityLumen { get; set; }
        bool Shadow { get; set; }
        /// <summary>
        /// IsEnabled, EnabledEditRadius and EnabledSetIesMap are get-only, so implementers alone
        /// decide them.
        /// </summary>
        bool IsEnabled { get; }
        double Radius { get; set; }
        bool EnabledEditRadius { get; }
        double SourceRadius { get; set; }
        double SourceLength { get; set; }
        int ShadowsQuality { get; set; }
        int Samples { get; set; }
        bool IsVisibleToRender { get; set; }

        bool IsVisibleSpecularHighlights { get; set; }

        IesLightMap IesMap { get; set; }
        bool EnabledSetIesMap { get; }
        bool UseTemperature { get; set; }
        double Temperature { get; set; }
        bool IsGiSource { get; set; }
        bool IsRecessedSource { get; set; }
    }
}
