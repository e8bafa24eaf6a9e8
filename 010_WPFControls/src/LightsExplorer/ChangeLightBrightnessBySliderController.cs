/*
 * Remembers each light's lumen intensity when a brightness slider drag starts, so every slider
 * update during the drag can start from those values. `StoreBrightnessBeforeSliderDrag` records
 * the values, and `SetInsideLightBrightness` restores them on each light before passing the new
 * brightness values to `MainWindow`. `ClearData` drops the record, after which lights are taken at
 * their current intensity.
 */
using System.Collections.Generic;
using System.Linq;
using Light = Priteza.Datamodel.Architect.Lights.Light;

namespace WPFControls.LightsExplorer
{
    internal class ChangeLightBrightnessBySliderController
    {
        /// <summary>
        /// Maps each light to its `IntensityLumen` at the time `StoreBrightnessBeforeSliderDrag`
        /// was last called.
        /// </summary>
        private readonly Dictionary<Light, double> m_brightnessBeforeSliderDrag;

        private static ChangeLightBrightnessBySliderController m_instance;
        private ChangeLightBrightnessBySliderController()
        {
            m_brightnessBeforeSliderDrag = new Dictionary<Light, double>();
        }

        /// <summary>
        /// Created on first access; every caller then shares this one instance and its stored map.
        /// </summary>
        public static ChangeLightBrightnessBySliderController Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new ChangeLightBrightnessBySliderController();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Replaces any earlier record; a light listed twice makes `Dictionary.Add` throw.
        /// </summary>
        public void StoreBrightnessBeforeSliderDrag(IEnumerable<Light> lights)
        {
            m_brightnessBeforeSliderDrag.Clear();
            foreach (Light light in lights)
            {
                m_brightnessBeforeSliderDrag.Add(light, light.IntensityLumen);
            }
        }

        /// <summary>
        /// Items whose `SourceType` is not a `Light` are skipped. Each light is first reset to its
        /// pre-drag intensity and then sent to `MainWindow` together with the item's `Brightness`.
        /// </summary>
        public void SetInsideLightBrightness(IEnumerable<LightItem> lightItems, bool blankInvoke = false)
        {
            List<(Light, double)> lightData = new List<(Light, double)>();
            foreach (LightItem lightItem in lightItems)
            {
                if (lightItem.SourceType is Light light)
                {
                    double originalBrightness = GetOriginalBrightnessOrCurrent(light);

                    light.IntensityLumen = originalBrightness;
                    lightData.Add((light, lightItem.Brightness));
                }
            }
            WPFControls.MainWindow.SetInsideLightBrightness(lightData, blankInvoke);
        }

        /// <summary>
        /// Finds the stored pair with `==`; a miss yields a default pair whose `Key` is null. For
        /// example, a light stored at 800 returns 800, and a light that was never stored returns
        /// its current `IntensityLumen`.
        /// </summary>
        private double GetOriginalBrightnessOrCurrent(Light light)
        {
            var storedPair =
                    m_brightnessBeforeSliderDrag.FirstOrDefault(l => l.Key == light);
            return storedPair.Key != null
                       ? storedPair.Value
                       : light.IntensityLumen;
        }

        /// <summary>
        /// After this, `SetInsideLightBrightness` starts from each light's current intensity.
        /// </summary>
        public void ClearData()
        {
            m_brightnessBeforeSliderDrag.Clear();
        }
    }
}
